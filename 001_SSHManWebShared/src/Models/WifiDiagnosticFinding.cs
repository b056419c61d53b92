namespace SSHManWeb.Shared.Models
{
/// <summary>
/// Each check has its own hundred range, so a finding's check is its value divided by 100, such as
/// 402 giving 4.
/// </summary>
public enum WifiDiagnosticFinding
{
    // 100 + — the WiFi profile and how it is scoped
    ProfileMatchesPolicy = 100,
    /// <summary>
    /// Unlabeled members count on from the previous one, so ProfileFound is 101 and inserting a
    /// member shifts everything after it.
    /// </summary>
    ProfileFound,
    ProfileMissing,
    ProfileTrustsOtherRoot,
    ProfileUsesPassword,

    // 200 + — the client certificate
    CertificateUsable = 200,
    NoMatchingCertificate,
    CertificateExpired,
    CertificateNotYetValid,
    /// <summary>
    /// Set explicitly to 205, so 204 is unused and the following members continue from 206.
    /// </summary>
    CertificateKeyNotUsable = 205,
    CertificateKeyNeedsInteraction,
    SeveralMatchingCertificates,
    CertificateRevoked,
    CertificateRevocationUnknown,
    CertificateKeyCannotSignRsaPss,

    // 300 + — the trusted root certificates
    RootsInstalled = 300,
    PinnedRootNotInstalled,
    RootOnlyInUserStore,

    // 400 + — the certificate the server presented
    ServerTrusted = 400,
    ServerChainIncomplete,
    ServerRootNotTrustedByProfile,
    ServerRootNotInstalled,
    ServerCertificateOutsideValidity,
    ServerCertificateNotForServers,
    ServerNameNotAccepted,
    NoMatchingServerCertificate,
    ServerDetailsUnavailable,
    ServerChainInvalid,
    ProfilePinsNoRoot,
    ServerValidationOff,

    // 500 + — other profiles in use on the device
    NoOtherProfiles = 500,
    ConflictingProfiles,

    // 700 + — the connection test
    Connected = 700,
    ConnectedFromCache,
    /// <summary>
    /// Set explicitly to 703, so 702 is unused and TestNotRequested ends up at 710.
    /// </summary>
    SignInTimedOut = 703,
    ReauthenticationTimedOut,
    ServerRefusedCertificate,
    SignInFailed,
    NetworkNotInRange,
    TestSkippedRemoteDesktop,
    TestSkippedOtherAccount,
    TestNotRequested,
}
}
