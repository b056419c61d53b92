/*
 * Requests a user certificate from a Windows certification authority and installs it for the
 * current user. Main parses arguments with InputManager, builds a logger, creates a non-exportable
 * 4096-bit user key with the chosen provider, and builds a PKCS#10 request for the given template
 * with subject CN=userName. When the current user's SID can be read, it adds a non-critical
 * extension whose DER value is assembled by hand from the SID string by the byte helpers below.
 * Only an issued disposition leads to installing the returned certificate; any exception is logged
 * and ends the process with code 1.
 */
using AgentCertificateRequester.Managers;
using CERTCLILib;
using CERTENROLLLib;
using ezsshShared.Services;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.ApplicationInsights;
using System;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;

namespace AgentCertificateRequester
{
    internal class Program
    {
        /// <summary>
        /// Flag for Submit stating that the request string is base64.
        /// </summary>
        private const int CR_IN_BASE64 = 0x1;

        private static async Task Main(string[] args)
        {
            InputManager inputManager = new InputManager();

            var parsingInputResult = await inputManager.ParseInput(args);
            // A nonzero result means parsing failed; it becomes the process exit code and nothing
            // else runs.
            if(parsingInputResult != 0)
            {
                Environment.ExitCode = parsingInputResult;
                return;
            }

            // Parsing can return zero without running the handler, as when help is printed, which
            // leaves the CA name null; stop before any key is created.
            if(string.IsNullOrWhiteSpace(inputManager._caName))
            {
                return;
            }

            ILogger logger = CreateLogger(inputManager._appInsights);
            TelemetryConfiguration.CreateDefault();

            ConsoleService consoleService = new ConsoleService(logger);

            try
            {
                // Null when the identity or its SID cannot be read; the SID extension is then left
                // out.
                string userSid = GetUserSid(consoleService);

                consoleService.WriteInformation("Creating Private Key");
                // The key is created in the user's store, not the machine's, and cannot be
                // exported; a failure in Create throws and reaches the catch block.
                var privateKey = new CX509PrivateKey
                {
                    ProviderName = inputManager._cryptoProvider,
                    MachineContext = false,
                    Length = 4096,
                    KeySpec = X509KeySpec.XCN_AT_KEYEXCHANGE,
                    ExportPolicy = X509PrivateKeyExportFlags.XCN_NCRYPT_ALLOW_EXPORT_NONE
                };
                privateKey.Create();

                consoleService.WriteInformation("Creating Request");
                var certRequest = new CX509CertificateRequestPkcs10();
                // Uses the user enrollment context, matching the user key above; the --template
                // name goes into the request here.
                certRequest.InitializeFromPrivateKey(
                        X509CertificateEnrollmentContext.ContextUser, 
                        privateKey, 
                        inputManager._template);

                CX500DistinguishedName subject = new CX500DistinguishedName();
                subject.Encode(
                    "CN=" + inputManager._userName, 
                    X500NameFlags.XCN_CERT_NAME_STR_NONE);
                certRequest.Subject = subject;

                if(!string.IsNullOrWhiteSpace(userSid))
                {
                    CX509Extension altNameExt = new CX509Extension();
                    CObjectId objId = new CObjectId();

                    // Fixed object identifier for the SID extension; its value comes from
                    // GetSiDExtensionBase64 as base64, matching the encoding flag passed to
                    // Initialize.
                    objId.InitializeFromValue("1.3.6.1.4.1.311.25.2");
                    altNameExt.Critical = false;

                    string sidExtensionString = GetSiDExtensionBase64(userSid);
                    altNameExt.Initialize(objId, EncodingType.XCN_CRYPT_STRING_BASE64, sidExtensionString);

                    certRequest.X509Extensions.Add(altNameExt);
                }

                // Encoding happens after the subject and optional extension are set.
                certRequest.Encode();

                var content = certRequest.ToString();

                consoleService.WriteInformation("Creating CSR");
                var enroll = new CX509Enrollment();
                enroll.InitializeFromRequest(certRequest);

                string request = enroll.CreateRequest(EncodingType.XCN_CRYPT_STRING_BASE64);

                consoleService.WriteInformation("Requesting Certificate");

                CCertRequest cCertRequest = new CCertRequest();

                // Submit returns an integer disposition, cast to the local enum; the CA is
                // addressed by the --ca string, and null passes no extra attributes.
                RequestDisposition requestDisposition = (RequestDisposition)cCertRequest.Submit(
                    CR_IN_BASE64,
                    request,
                    null,
                    inputManager._caName);

                // Only CR_DISP_ISSUED (3) installs; pending results such as
                // CR_DISP_UNDER_SUBMISSION (5) fall to the error branch.
                if (requestDisposition == RequestDisposition.CR_DISP_ISSUED)
                {
                    consoleService.WriteSuccess("Certificate Created");

                    string certificate = cCertRequest.GetCertificate(1);

                    consoleService.WriteInformation("Installing Certificate");
                    var enrollNew = new CX509Enrollment();
                    enrollNew.Initialize(X509CertificateEnrollmentContext.ContextUser);

                    // Installs the issued certificate into the user store; AllowUntrustedRoot lets
                    // installation go ahead even if the issuing root is not trusted on this
                    // machine.
                    enrollNew.InstallResponse(
                        InstallResponseRestrictionFlags.AllowUntrustedRoot,
                        certificate,
                        EncodingType.XCN_CRYPT_STRING_BASE64_ANY,
                        null);

                    consoleService.WriteSuccess("Certificate Installed");
                }
                else
                {
                    // Prints the disposition by name, or as a number for values outside the enum;
                    // unlike the catch block, this branch sets no exit code.
                    consoleService.WriteError("Error requesting certificate: " + requestDisposition.ToString());
                }
            }
            catch (Exception ex)
            {
                consoleService.WriteError("Error getting certificate: " + ex.Message);
                logger.LogError(ex, "Error getting certificate");

                // Environment.Exit ends the process at once with code 1.
                Environment.Exit(1);
            }
        }
        /// <summary>
        /// Wraps the SID string in nested tag-length layers, innermost first. Example: a
        /// 45-character SID becomes 47 bytes under tag 0x04, 49 under the first 0xA0, 61 after the
        /// 12 fixed prefix bytes, 63 under the second 0xA0 and 65 under 0x30, then base64.
        /// </summary>
        private static string GetSiDExtensionBase64(string sid)
        {
            byte[] userSidExtAsDer = ConvertStringToDER(0x04, sid);

            var ucmSidQualifier = AddFlagAndCount(0xA0, userSidExtAsDer);

            var ucmSidOidExt = JoinByteArrays(
                HexStringToByteArray("060A2B060104018237190201"),
                ucmSidQualifier);

            var fullUcmUserSIDExtDer = AddFlagAndCount(0xA0, ucmSidOidExt);

            var extensionValueAsBytes = AddFlagAndCount(0x30, fullUcmUserSIDExtDer);

            return Convert.ToBase64String(extensionValueAsBytes);
        }

        /// <summary>
        /// Reads two hex digits per byte, so "1F" gives 31; an odd length throws ArgumentException,
        /// and a non-hex digit makes Convert.ToByte throw.
        /// </summary>
        private static byte[] HexStringToByteArray(string hexString)
        {
            if (hexString.Length % 2 != 0)
                throw new ArgumentException("Invalid length for a hex string.");

            byte[] bytes = new byte[hexString.Length / 2];

            for (int i = 0; i < hexString.Length; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hexString.Substring(i, 2), 16);
            }

            return bytes;
        }

        /// <summary>
        /// Returns a new array holding first's bytes followed by second's; neither input is
        /// changed.
        /// </summary>
        private static byte[] JoinByteArrays(byte[] first, byte[] second)
        {
            byte[] bytes = new byte[first.Length + second.Length];

            Buffer.BlockCopy(first, 0, bytes, 0, first.Length);
            Buffer.BlockCopy(second, 0, bytes, first.Length, second.Length);

            return bytes;
        }

        /// <summary>
        /// Prepends a tag byte and a one-byte length: tag 0x30 over 3 bytes gives 5 bytes, namely
        /// 0x30, 3, then the three. The byte cast keeps only the low 8 bits of the length.
        /// </summary>
        private static byte[] AddFlagAndCount(byte flag, byte[] existingArray)
        {
            byte[] newArray = new byte[existingArray.Length + 2];
            newArray[0] = flag;
            newArray[1] = (byte)existingArray.Length;

            for (int i = 2; i < newArray.Length; i++)
            {
                newArray[i] = existingArray[i - 2];
            }

            return newArray;
        }

        /// <summary>
        /// Same layout as AddFlagAndCount, applied to the ASCII bytes of s; Encoding.ASCII turns
        /// any non-ASCII character into '?'.
        /// </summary>
        private static byte[] ConvertStringToDER(byte identifier, string s)
        {
            byte[] asciiBytes = Encoding.ASCII.GetBytes(s);
            byte[] derTaggedBytes = new byte[asciiBytes.Length + 2];

            derTaggedBytes[0] = identifier;
            derTaggedBytes[1] = (byte)asciiBytes.Length;

            for (int i = 2; i < derTaggedBytes.Length; i++)
            {
                derTaggedBytes[i] = asciiBytes[i - 2];
            }


            return derTaggedBytes;
        }

        /// <summary>
        /// Reads the SID of the process's Windows identity, such as S-1-5-21-..., and logs it; both
        /// failure paths log an error and return null instead of throwing.
        /// </summary>
        private static string GetUserSid(ConsoleService consoleService)
        {
            var windowsIdentity = WindowsIdentity.GetCurrent();
            if (windowsIdentity == null)
            {
                consoleService.WriteError("Unable to get current user");
                return null;
            }

            SecurityIdentifier sid = windowsIdentity.User;
            if (sid == null)
            {
                consoleService.WriteError("Unable to get current user's SID");
                return null;
            }

            var sidString = sid.ToString();
            consoleService.WriteInformation("Current user's SID: " + sidString);
            return sidString;
        }

        /// <summary>
        /// The key is used as an Application Insights connection string; when it is blank, no
        /// logging provider is added here.
        /// </summary>
        private static ILogger CreateLogger(string appInsightsKey)
        {
            var serviceCollection = new ServiceCollection();
            serviceCollection.AddLogging(builder =>
            {
                if (!string.IsNullOrWhiteSpace(appInsightsKey))
                {
                    builder.AddApplicationInsights(
                        config =>
                        {
                            config.ConnectionString = appInsightsKey;
                        },
                        options =>
                        {
                        });
                }
            });

            var serviceProvider = serviceCollection.BuildServiceProvider();
            return serviceProvider.GetRequiredService<ILogger<Program>>();
        }

        /// <summary>
        /// Integer results of Submit; Main acts only on CR_DISP_ISSUED and prints the others by
        /// name.
        /// </summary>
        private enum RequestDisposition
        {
            CR_DISP_INCOMPLETE = 0,
            CR_DISP_ERROR = 1,
            CR_DISP_DENIED = 2,
            CR_DISP_ISSUED = 3,
            CR_DISP_ISSUED_OUT_OF_BAND = 4,
            CR_DISP_UNDER_SUBMISSION = 5,
            CR_DISP_REVOKED = 6,
            CCP_DISP_INVALID_SERIALNBR = 7,
            CCP_DISP_CONFIG = 8,
            CCP_DISP_DB_FAILED = 9
        }
    }
}
