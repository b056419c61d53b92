/*
 * Removes carriage returns and line feeds so a logged value stays on one line; null is returned as
 * null.
 */
using System;
namespace SSHManWeb.Shared.Services {
	public static class LogSanitizerService {
		public static string SanitizeForLog(string value) {
			if (value == null)
				return null;
			return value.Replace("\r", string.Empty).Replace("\n", string.Empty);
		}
	}
}
