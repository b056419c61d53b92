/*
 * Holds one wireless profile's settings as a read-only snapshot: the constructor takes every value
 * at once, and the get-only properties only return them. Seven arguments are null-checked, while
 * eapType, promptsDisabled and performsServerValidation are nullable and may arrive without a
 * value. The two lists are stored as given, not copied, so a caller that keeps a mutable list can
 * still change what this object reports.
 */
using System;
using System.Collections.Generic;

namespace SSHManWeb.Shared.Models
{
public class WlanProfileSettings
{
    public WlanProfileSettings(
        string profileName,
        string ssid,
        string authentication,
        string encryption,
        bool usesOneX,
        WifiProfileSignInMode signInMode,
        int? eapType,
        bool usesCertificate,
        IReadOnlyList<string> trustedRootThumbprints,
        string serverNames,
        bool? promptsDisabled,
        bool? performsServerValidation,
        IReadOnlyList<string> issuerHashes)
    {
        // Only null is rejected, so an empty ssid or an empty thumbprint list passes. The checks
        // run before any property is set, so a failure leaves no partly built object.
        ArgumentNullException.ThrowIfNull(profileName);
        ArgumentNullException.ThrowIfNull(ssid);
        ArgumentNullException.ThrowIfNull(authentication);
        ArgumentNullException.ThrowIfNull(encryption);
        ArgumentNullException.ThrowIfNull(trustedRootThumbprints);
        ArgumentNullException.ThrowIfNull(serverNames);
        ArgumentNullException.ThrowIfNull(issuerHashes);
        ProfileName = profileName;
        Ssid = ssid;
        Authentication = authentication;
        Encryption = encryption;
        UsesOneX = usesOneX;
        SignInMode = signInMode;
        EapType = eapType;
        UsesCertificate = usesCertificate;
        TrustedRootThumbprints = trustedRootThumbprints;
        ServerNames = serverNames;
        PromptsDisabled = promptsDisabled;
        PerformsServerValidation = performsServerValidation;
        IssuerHashes = issuerHashes;
    }

    public string ProfileName { get; }
    public string Ssid { get; }
    public string Authentication { get; }
    public string Encryption { get; }
    public bool UsesOneX { get; }
    public WifiProfileSignInMode SignInMode { get; }
    public int? EapType { get; }
    public bool UsesCertificate { get; }
    public IReadOnlyList<string> TrustedRootThumbprints { get; }
    public string ServerNames { get; }
    public bool? PromptsDisabled { get; }
    public bool? PerformsServerValidation { get; }
    public IReadOnlyList<string> IssuerHashes { get; }
}
}
