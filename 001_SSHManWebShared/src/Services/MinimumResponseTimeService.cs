/*
 * Pads a response so that at least minimumDuration passes after startedAt, measured on the given
 * TimeProvider; when that time has already passed, an already completed task is returned.
 */
using System;
using System.Threading.Tasks;
namespace SSHManWeb.Shared.Services {
	public static class MinimumResponseTimeService {
		public static Task WaitUntilElapsedAsync(DateTimeOffset startedAt, TimeSpan minimumDuration,
				TimeProvider timeProvider, System.Threading.CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(timeProvider);
			var remainingDelay = startedAt + minimumDuration - timeProvider.GetUtcNow();
			return remainingDelay <= TimeSpan.Zero
					? Task.CompletedTask
					: Task.Delay(remainingDelay, timeProvider, cancellationToken);
		}
	}
}
