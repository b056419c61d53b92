/*
 * Turns dashboard range codes into a time window with a bucket size, and fills gaps in bucketed
 * accept and reject counts so that a chart gets one entry per bucket. TryBuildRequest knows 1h,
 * 24h, 7d and 30d, and TryBuildIdentityDashboardRequest adds 1y on top of them. FillEmptyBuckets
 * steps through the window by the width that GetBucketLength returns for the request's
 * granularity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SSHManWeb.Shared.Models;
namespace SSHManWeb.Shared.Services {
	public static class NetworkDashboardRangeService {
		// A bucket outside the range by up to 10% of the range's bucket count still
		// counts as part of the range.
		private const double EdgeToleranceShare = 0.1;
		public static bool TryBuildIdentityDashboardRequest(string range, DateTimeOffset now,
				out NetworkDashboardRequestModel request) {
			// Matching is case-sensitive after trimming; null or any other code is passed on to
			// TryBuildRequest.
			if (string.Equals(range?.Trim(), "1y", StringComparison.Ordinal)) {
				request = new NetworkDashboardRequestModel(now - TimeSpan.FromDays(365), now,
						DashboardBucketGranularity.OneDay);
				return true;
			}
			return TryBuildRequest(range, now, out request);
		}
		public static bool TryBuildRequest(string range, DateTimeOffset now, out NetworkDashboardRequestModel request) {
			// The out value is assigned before any check, so callers get an empty request whenever
			// false is returned.
			request = new NetworkDashboardRequestModel();
			if (string.IsNullOrWhiteSpace(range))
				return false;
			TimeSpan duration;
			DashboardBucketGranularity granularity;
			switch (range.Trim()) {
				case "1h":
					duration = TimeSpan.FromHours(1);
					granularity = DashboardBucketGranularity.OneMinute;
					break;
				case "24h":
					duration = TimeSpan.FromHours(24);
					granularity = DashboardBucketGranularity.OneHour;
					break;
				case "7d":
					duration = TimeSpan.FromDays(7);
					granularity = DashboardBucketGranularity.SixHours;
					break;
				case "30d":
					duration = TimeSpan.FromDays(30);
					granularity = DashboardBucketGranularity.OneDay;
					break;
				default:
					return false;
			}
			request = new NetworkDashboardRequestModel(now - duration, now, granularity);
			return true;
		}
		public static TimeSpan GetBucketLength(DashboardBucketGranularity granularity) {
			switch (granularity) {
				case DashboardBucketGranularity.OneMinute: return TimeSpan.FromMinutes(1);
				case DashboardBucketGranularity.OneHour: return TimeSpan.FromHours(1);
				case DashboardBucketGranularity.SixHours: return TimeSpan.FromHours(6);
				case DashboardBucketGranularity.OneDay: return TimeSpan.FromDays(1);
				default: throw new ArgumentOutOfRangeException(nameof(granularity));
			}
		}
		// Buckets missing from the requested range are filled with zeros to keep a
		// continuous series. Buckets lying just outside the range, within the tolerance,
		// widen the filled range to include them.
		public static List<AuthVolumeBucketModel> FillEmptyBuckets(IReadOnlyList<AuthVolumeBucketModel> buckets,
				NetworkDashboardRequestModel request) {
			ArgumentNullException.ThrowIfNull(buckets);
			ArgumentNullException.ThrowIfNull(request);
			if (buckets.Count == 0)
				return new List<AuthVolumeBucketModel>();
			if (request.DateTo < request.DateFrom)
				throw new ArgumentException("A dashboard request's window ends before it starts", nameof(request));
			long bucketLength = GetBucketLength(request.Granularity).Ticks;
			// Buckets with the same time are combined by summing their counts.
			var existingBuckets = buckets.GroupBy(bucket => bucket.TimeBin.UtcTicks).ToDictionary(
					bucketGroup => bucketGroup.Key,
					bucketGroup => new AuthVolumeBucketModel(bucketGroup.First().TimeBin,
							bucketGroup.Sum(bucket => bucket.Accepts), bucketGroup.Sum(bucket => bucket.Rejects)));
			// Rounds DateFrom down to a bucket boundary counted in UTC ticks; for example, 10:37
			// with hourly buckets becomes 10:00.
			long firstIntervalTicks = request.DateFrom.UtcTicks - request.DateFrom.UtcTicks % bucketLength;
			// From 10:37 to 10:37 the next day with hourly buckets: 24 whole hours after 10:00,
			// plus 1, gives 25 intervals, so the tolerance below is ceil(2.5) = 3 hours.
			long nominalIntervalCount = (request.DateTo.UtcTicks - firstIntervalTicks) / bucketLength + 1;
			long tolerance = Math.Max(1, (long)Math.Ceiling(nominalIntervalCount * EdgeToleranceShare)) *
					bucketLength;
			long firstBucketTicks = firstIntervalTicks;
			// The end is not rounded. The fill loop steps from a boundary and stops at the last
			// boundary at or before this value.
			long lastBucketTicks = request.DateTo.UtcTicks;
			foreach (var existingBucketTicks in existingBuckets.Keys) {
				// A bucket up to the tolerance before the window moves the start back to that
				// bucket's own boundary.
				if (existingBucketTicks < firstBucketTicks && existingBucketTicks >= firstIntervalTicks -
						tolerance)
					firstBucketTicks = existingBucketTicks - existingBucketTicks % bucketLength;
				// A bucket up to the tolerance after DateTo moves the end out to that bucket's
				// time.
				if (existingBucketTicks > lastBucketTicks && existingBucketTicks <= request.DateTo.UtcTicks +
						tolerance)
					lastBucketTicks = existingBucketTicks;
			}
			var resultBuckets = new List<AuthVolumeBucketModel>();
			for (long bucketTicks = firstBucketTicks; bucketTicks <= lastBucketTicks;
					bucketTicks += bucketLength) {
				// Remove both fetches the bucket and marks it as used, so only buckets off the
				// stepped positions are left afterwards, such as a 10:30 bucket with hourly steps
				// or a bucket beyond the tolerance.
				if (existingBuckets.Remove(bucketTicks, out var existingBucket))
					resultBuckets.Add(existingBucket);
				else
					resultBuckets.Add(new AuthVolumeBucketModel(
							new DateTimeOffset(bucketTicks, TimeSpan.Zero), 0, 0));
			}
			// Buckets that did not fall on a filled position are kept as they are.
			resultBuckets.AddRange(existingBuckets.Values);
			// Sorting places the off-grid buckets among the filled ones by time.
			return resultBuckets.OrderBy(bucket => bucket.TimeBin).ToList();
		}
	}
}
