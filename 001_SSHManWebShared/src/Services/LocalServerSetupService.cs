/*
 * Builds the download that sets up a local server: a bash script that prepares a certificate file
 * and starts a Docker container, and a zip holding that script along with the certificate and
 * private key. Both builders require the local server ID to be a GUID, because it becomes part of
 * file and folder names. The script looks for a "<id>.pem" file beside itself, which is the name
 * the package gives the combined certificate and key. Every setup model field written into the
 * script goes through ShellQuote.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using SSHManWeb.Shared.Models;
namespace SSHManWeb.Shared.Services {
	public static class LocalServerSetupService {
		private const string CertificateFilePathInContainer = "/app/certificate.pem";
		private const string SetupScriptFileName = "scripts.sh";
		public static string GetProviderEndpointURL(string radiusPortalURL) {
			// The portal URL's host gets the prefix "local." and becomes an https URL with a
			// trailing slash; a value that is not an absolute URI gives an empty string instead of
			// an exception.
			return Uri.TryCreate(radiusPortalURL, UriKind.Absolute, out var uri) ? "https://local." + uri.Host + "/" : string.Empty;
		}
		public static string GetArchiveName(string localServerID) {
			// This name is the top-level folder inside the zip that BuildSetupPackageAsync
			// produces.
			return "localserver_" + localServerID;
		}
		private static string ShellQuote(string value) {
			// Single quotes stop bash from expanding anything, and each embedded quote becomes
			// '\'' (close, escaped quote, reopen), so it's turns into 'it'\''s'.
			return "'" + value.Replace("'", @"'\''") + "'";
		}
		private static void ThrowIfNotLocalServerID(string localServerID) {
			ArgumentException.ThrowIfNullOrWhiteSpace(localServerID);
			// A GUID has no slashes, spaces or shell characters, so file names built from the ID
			// stay inside the package folder.
			if (!FormatCheckerService.IsGuid(localServerID))
				throw new ArgumentException("Local server ID must be a GUID", nameof(localServerID));
		}
		public static string BuildSetupScript(LocalServerSetupModel setup) {
			ArgumentNullException.ThrowIfNull(setup);
			ArgumentException.ThrowIfNullOrWhiteSpace(setup.ContainerImage);
			ThrowIfNotLocalServerID(setup.LocalServerID);
			var content = new System.Text.StringBuilder();
			// The script stops at the first failing command, at any unset variable, and at a
			// failure anywhere in a pipeline.
			content.Append("#!/bin/bash\nset -euo pipefail\n\n");
			// SCRIPT_DIR is resolved from the script's own location, so the certificate is found
			// whatever the current directory is.
			content.Append("SCRIPT_DIR=$( cd -- \"$( dirname -- \"${BASH_SOURCE[0]}\" )\" &> /dev/null && pwd )\n\n");
			// The double-quoted "$SCRIPT_DIR" and the single-quoted "/<id>.pem" join into one
			// shell word, so a folder path with spaces still works.
			content.Append("CERTIFICATE_FILE=\"$SCRIPT_DIR\"" + ShellQuote("/" + setup.LocalServerID + ".pem") + "\n\n");
			// The certificate has to be readable by the container's non-root user,
			// so the certificate file is handed to that user.
			content.Append("if [ \"$(id -u)\" -ne 0 ]; then\n");
			content.Append(@"	echo ""Run this script as root, for example with sudo, so it can give the container's user the certificate file."" >&2" + "\n");
			content.Append("	exit 1\nfi\n");
			content.Append("if [ ! -f \"$CERTIFICATE_FILE\" ]; then\n");
			content.Append(@"	echo ""$CERTIFICATE_FILE is missing. Extract the whole package and run this script from the folder it created."" >&2" + "\n");
			content.Append("	exit 1\nfi\n\n");
			// The ownership can only be given where the filesystem keeps Unix ownership,
			// so on a Windows drive or network share the script stops here instead of
			// starting a container that cannot read the certificate.
			content.Append("if ! chown " + AppConstants.GetContainerAppUserAndGroup() + " \"$CERTIFICATE_FILE\"; then\n");
			content.Append(@"	echo ""Could not give $CERTIFICATE_FILE to user 1654. Extract the package onto a filesystem that " +
					@"keeps Unix ownership, not a Windows drive share such as /mnt/c or a network share, and run this script again."" >&2" + "\n");
			content.Append("	exit 1\nfi\n");
			// The key is stored unencrypted, so it must not stay readable to other users
			// on the host, while 600 keeps it readable to the container user whose
			// ownership was just set.
			content.Append("if ! chmod 600 \"$CERTIFICATE_FILE\"; then\n");
			content.Append(@"	echo ""Could not restrict $CERTIFICATE_FILE to its owner, so its unencrypted private key is still readable by other users on this host. The container was not started. Make that file readable only by its owner, then run this script again."" >&2" + "\n");
			content.Append("	exit 1\nfi\n\n");
			// The container restarts on its own after exits and reboots, and each run pulls the
			// latest image for the tag.
			content.Append("docker run --detach --restart=always --pull=always \\\n");
			content.Append("	--publish 1812:1812/udp --publish 1813:1813/udp --publish 2083:2083/tcp --publish 8080:8080 \\\n");
			// Each --env value is quoted as a whole "NAME=value" word, so values containing spaces
			// or quotes reach the container unchanged.
			content.Append("	--env " + ShellQuote("LocalServer__providerEndpointUrl=" + setup.ProviderEndpointURL) + " \\\n");
			content.Append("	--env " + ShellQuote("LocalServer__certificateFilePath=" + CertificateFilePathInContainer) + " \\\n");
			content.Append("	--env " + ShellQuote("AppDetails__ClientID=" + setup.EntraIDApplication) + " \\\n");
			content.Append("	--env " + ShellQuote("AppDetails__AppID=" + setup.EntraIDApplication) + " \\\n");
			// The connection string variable is only passed when one is set.
			if (string.IsNullOrWhiteSpace(setup.ApplicationInsightsConnectionString) == false)
				content.Append("	--env " +
						ShellQuote("APPLICATIONINSIGHTS_CONNECTION_STRING=" + setup.ApplicationInsightsConnectionString) +
						" \\\n");
			content.Append("	--env " + ShellQuote("AppDetails__HomeTenant=" + setup.TenantID) + " \\\n");
			// The host file is mounted at the same in-container path that
			// LocalServer__certificateFilePath points to, so the two must stay in step.
			content.Append("	--volume \"$CERTIFICATE_FILE\"" + ShellQuote(":" + CertificateFilePathInContainer + ":rw") + " \\\n");
			content.Append($"	{ShellQuote(setup.ContainerImage)}\n");
			return content.ToString();
		}
		/// <summary>
		/// Returns the zip bytes. The zip holds a folder named by GetArchiveName containing
		/// "&lt;id&gt;.pem" (certificate, then a newline, then the private key), "&lt;id&gt;.cer"
		/// (certificate only) and scripts.sh.
		/// </summary>
		public static async Task<byte[]> BuildSetupPackageAsync(string localServerID, string certificatePEM,
				string privateKeyPEM, string setupScript) {
			ThrowIfNotLocalServerID(localServerID);
			ArgumentException.ThrowIfNullOrWhiteSpace(certificatePEM);
			ArgumentException.ThrowIfNullOrWhiteSpace(privateKeyPEM);
			ArgumentException.ThrowIfNullOrWhiteSpace(setupScript);
			var archiveName = GetArchiveName(localServerID);
			using var stream = new MemoryStream();
			// leaveOpen keeps the memory stream usable after the archive is disposed. The archive
			// must be disposed before ToArray, because that is when the zip's central directory is
			// written.
			using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, leaveOpen: true)) {
				var entry = archive.CreateEntry(archiveName + "/" + localServerID + ".pem");
				// Regular file type and Unix permissions are kept so extracting on Linux or macOS
				// leaves the key private and the setup script executable.
				entry.ExternalAttributes = unchecked((int)((0x8000u |
						(uint)(UnixFileMode.UserRead | UnixFileMode.UserWrite)) << 16));
				await using (var writer = new StreamWriter(entry.Open())) {
					await writer.WriteAsync(certificatePEM);
					await writer.WriteLineAsync();
					await writer.WriteAsync(privateKeyPEM);
				}
				entry = archive.CreateEntry(archiveName + "/" + localServerID + ".cer");
				// The certificate alone carries no secret, so it gets mode 0644.
				entry.ExternalAttributes = unchecked((int)((0x8000u |
						(uint)(UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.GroupRead |
						UnixFileMode.OtherRead)) << 16));
				await using (var writer = new StreamWriter(entry.Open()))
					await writer.WriteAsync(certificatePEM);
				entry = archive.CreateEntry(archiveName + "/" + SetupScriptFileName);
				// Mode 0744: only the owner may run the script, but anyone may read it.
				entry.ExternalAttributes = unchecked((int)((0x8000u |
						(uint)(UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute |
						UnixFileMode.GroupRead | UnixFileMode.OtherRead)) << 16));
				await using (var writer = new StreamWriter(entry.Open()))
					await writer.WriteAsync(setupScript);
			}
			return stream.ToArray();
		}
	}
}
