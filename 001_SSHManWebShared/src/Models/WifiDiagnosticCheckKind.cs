/*
 * Explicit values skip 6, so casting 6 gives an undefined member.
 */
namespace SSHManWeb.Shared.Models
{
public enum WifiDiagnosticCheckKind
{
    WifiProfile = 1,
    Certificate = 2,
    RootCertificates = 3,
    ServerCertificate = 4,
    OtherProfiles = 5,
    TestConnection = 7,
}
}
