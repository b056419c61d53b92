/*
 * Keeps a list of profile IDs that a device has already been told about, stored as one
 * semicolon-separated string on the client app record, and works out which assigned profiles are
 * still new to that device. GetNotifiedProfileIds parses the string. MarkProfilesNotified merges
 * IDs into it and writes it back. GetProfileIdsNewToDevice removes from the assigned list both the
 * notified IDs and the IDs of the device's own profile actions. Every ID comparison ignores case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SSHManWeb.Shared.Models;
namespace SSHManWeb.Shared.Services {
	public static class CyretroConnectNotificationService {
		private const char NotifiedProfileIdSeparator = ';';
		public static List<string> GetNotifiedProfileIds(DBClientApp clientApp) {
			ArgumentNullException.ThrowIfNull(clientApp);
			if (string.IsNullOrWhiteSpace(clientApp.NewWifiProfilesNotified))
				return [];
			// Pieces are trimmed, empty pieces are dropped and duplicates are removed without
			// regard to case, so " a; A ;;b" yields ["a", "b"], keeping the first spelling of each
			// ID.
			return clientApp.NewWifiProfilesNotified.Split(NotifiedProfileIdSeparator,
					StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries).
					Distinct(StringComparer.OrdinalIgnoreCase).ToList();
		}
		public static bool MarkProfilesNotified(DBClientApp clientApp, IEnumerable<string> profileIds) {
			ArgumentNullException.ThrowIfNull(clientApp);
			ArgumentNullException.ThrowIfNull(profileIds);
			var notifiedProfileIds = GetNotifiedProfileIds(clientApp);
			var hasNewEntries = false;
			foreach (var profileId in profileIds) {
				if (string.IsNullOrWhiteSpace(profileId))
					throw new ArgumentException("Profile ID cannot be empty", nameof(profileIds));
				// An ID that contains the separator would be read back as two IDs the next time
				// the string is split.
				if (profileId.Contains(NotifiedProfileIdSeparator))
					throw new ArgumentException($"Profile ID cannot contain '{NotifiedProfileIdSeparator}'",
						nameof(profileIds));
				var normalizedId = profileId.Trim();
				// Repeats inside profileIds are also skipped, because each new ID is added to the
				// same list it is checked against.
				if (notifiedProfileIds.Contains(normalizedId, StringComparer.OrdinalIgnoreCase))
					continue;
				notifiedProfileIds.Add(normalizedId);
				hasNewEntries = true;
			}
			// The property is rewritten only when something was added, so the return value says
			// whether the record changed; an exception part way through the loop leaves the record
			// untouched.
			if (hasNewEntries)
				clientApp.NewWifiProfilesNotified =
					string.Join(NotifiedProfileIdSeparator, notifiedProfileIds);
			return hasNewEntries;
		}
		// Returns the assigned profile IDs that the device has no profile action for and
		// that are not already in the device's list of notified profiles.
		public static List<string> GetProfileIdsNewToDevice(DBClientApp clientApp,
				List<DBClientAppAction> userProfileActions, List<string> assignedProfileIds) {
			ArgumentNullException.ThrowIfNull(clientApp);
			ArgumentNullException.ThrowIfNull(userProfileActions);
			ArgumentNullException.ThrowIfNull(assignedProfileIds);
			var knownProfileIds = userProfileActions.Where(a => string.Equals(a.DeviceID,
					clientApp.DeviceID, StringComparison.OrdinalIgnoreCase)).Select(a => a.ProfileID).
					ToHashSet(StringComparer.OrdinalIgnoreCase);
			knownProfileIds.UnionWith(GetNotifiedProfileIds(clientApp));
			// Contains uses the set's case-insensitive comparer, so "ABC" counts as known when
			// "abc" is.
			return assignedProfileIds.Where(id => !knownProfileIds.Contains(id)).
					Distinct(StringComparer.OrdinalIgnoreCase).ToList();
		}
	}
}
