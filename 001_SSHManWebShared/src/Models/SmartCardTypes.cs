/*
 * Names the security token models as display strings and groups them into lists: one overall list
 * of supported models, and others that each mark one capability or restriction, such as passkey
 * support, no PUK or optional FIDO2. The capability methods answer questions about one model by
 * testing membership in one or more of these lists, so moving a model between lists changes every
 * answer built on them. The offering methods keep the order of ShieldSupportedSecurityTokens and
 * drop HID Crescendo 4000 when it is not offered. A form-factor table maps YubiKey models to
 * attestation bytes, so a reported model can be checked against an attested one with or without
 * the FIPS flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SSHManWeb.Shared.Models;

public static class SmartCardTypes
{
    public const string YK5NANO = "YubiKey 5 USB A Nano";
    public const string YK5CNANO = "YubiKey 5 USB C Nano";
    public const string YK5 = "YubiKey 5 USB A NFC";
    public const string YK5C = "YubiKey 5 USB C NFC";
    public const string YK5FIPS = "YubiKey 5 USB A FIPS";
    public const string YK5CFIPS = "YubiKey 5 USB C FIPS";
    public const string YK5NANOFIPS = "YubiKey 5 USB A Nano FIPS";
    public const string YK5CNANOFIPS = "YubiKey 5 USB C Nano FIPS";
    public const string YK5Ci = "YubiKey 5Ci";
    public const string YK5CiFIPS = "YubiKey 5Ci FIPS";
    public const string YK5BIOMETRIC = "YubiKey 5 USB A Biometric";
    public const string YK5CBIOMETRIC = "YubiKey 5 USB C Biometric";
    public const string HidCrescendoC2300 = "HID Crescendo C2300";
    public const string HidCrescendo4000 = "HID Crescendo 4000";
    public const string AuthenTrendATKeyPro = "AuthenTrend ATKey.Pro";
    public const string AuthenTrendATKeyCardNfc = "AuthenTrend ATKey.Card NFC";
    public const string PivKeySmartCard = "PIVKey Smart Card";
    public const string FeiTianEPassCardFidoPiv = "FeiTian ePass Card FIDO PIV";
    public const string FeiTianEPassFidoNfcPlusLegacy = "FeiTian ePass FIDO NFC Plus Legacy";
    public const string FeiTianEPassFidoNfcPlus = "FeiTian ePass FIDO NFC Plus";
    public const string FeiTianEPassFidoNfc = "FeiTian ePass FIDO NFC";
    public const string FeiTianBioPassFidoPro = "FeiTian BioPass FIDO Pro";

    /// <summary>
    /// Master list of models. Its order sets the order of lists returned by
    /// GetOfferedSecurityTokens, and CanAdminBootstrap accepts only names found here. HID Crescendo
    /// C2300, PIVKey and the FeiTian models have constants but are not in it.
    /// </summary>
    public static readonly List<string> ShieldSupportedSecurityTokens =
    [
        YK5NANO,
        YK5CNANO,
        YK5,
        YK5C,
        YK5FIPS,
        YK5CFIPS,
        YK5NANOFIPS,
        YK5CNANOFIPS,
        YK5Ci,
        YK5CiFIPS,
        YK5BIOMETRIC,
        YK5CBIOMETRIC,
        HidCrescendo4000,
        AuthenTrendATKeyPro,
        AuthenTrendATKeyCardNfc
    ];

    /// <summary>
    /// CanAttest and CanReturnToInventory refuse models in this list. CanAdminBootstrap also
    /// refuses them unless they appear in the management-key unblock list.
    /// </summary>
    public static readonly List<string> ShieldLegacySecurityTokens =
        [HidCrescendo4000];

    /// <summary>
    /// Models in this list cannot attest, cannot hold a certificate and are barred from admin
    /// bootstrap.
    /// </summary>
    public static readonly List<string> ShieldFidoOnlySecurityTokens =
        [AuthenTrendATKeyPro];

    /// <summary>
    /// Only models in this list lose passkey ability when the two-argument CanHoldPasskey gets
    /// fido2TurnedOff set to true.
    /// </summary>
    public static readonly List<string> ShieldOptionalFido2SecurityTokens =
        [HidCrescendo4000];

    /// <summary>
    /// Holds the same fifteen models as ShieldSupportedSecurityTokens. CanHoldPasskey reads this
    /// list, so passkey support can change without touching the master list.
    /// </summary>
    public static readonly List<string> ShieldPasskeySecurityTokens =
    [
        YK5NANO,
        YK5CNANO,
        YK5,
        YK5C,
        YK5FIPS,
        YK5CFIPS,
        YK5NANOFIPS,
        YK5CNANOFIPS,
        YK5Ci,
        YK5CiFIPS,
        YK5BIOMETRIC,
        YK5CBIOMETRIC,
        HidCrescendo4000,
        AuthenTrendATKeyPro,
        AuthenTrendATKeyCardNfc
    ];

    /// <summary>
    /// Subtracted from the legacy list in CanAdminBootstrap. Because it equals that list, HID
    /// Crescendo 4000 stays eligible for bootstrap.
    /// </summary>
    public static readonly List<string> ShieldManagementKeyUnblockSecurityTokens =
        [HidCrescendo4000];

    /// <summary>
    /// CanAdminBootstrap refuses the models in this list.
    /// </summary>
    public static readonly List<string> ShieldNoPukSecurityTokens =
        [YK5BIOMETRIC, YK5CBIOMETRIC];

    public static readonly List<string> ShieldSharedSmartCardAndFido2PinSecurityTokens =
        [YK5BIOMETRIC, YK5CBIOMETRIC];

    public static readonly List<string> ShieldNumericPinSecurityTokens =
        [AuthenTrendATKeyCardNfc];

    // YubiKey attestation Form Factor values; the high-order bit marks FIPS builds.
    public const byte YubicoFipsFormFactorFlag = 0x80;

    /// <summary>
    /// Keys match by ordinal, case-sensitive comparison, and only YubiKey models have entries. Each
    /// FIPS value is its base value with the 0x80 flag set (for example, YK5FIPS is 0x81 = 0x01 |
    /// 0x80), which GetYubicoBaseFormFactor relies on.
    /// </summary>
    public static readonly Dictionary<string, byte> YubiKeyAttestedFormFactors =
        new(StringComparer.Ordinal)
        {
            [YK5] = 0x01,
            [YK5FIPS] = 0x81,
            [YK5NANO] = 0x02,
            [YK5NANOFIPS] = 0x82,
            [YK5C] = 0x03,
            [YK5CFIPS] = 0x83,
            [YK5CNANO] = 0x04,
            [YK5CNANOFIPS] = 0x84,
            [YK5Ci] = 0x05,
            [YK5CiFIPS] = 0x85,
            [YK5BIOMETRIC] = 0x06,
            [YK5CBIOMETRIC] = 0x07
        };

    // Returns offered security token types in the ordering of ShieldSupportedSecurityTokens.
    public static List<string> GetOfferedSecurityTokens(bool offerHidCrescendo) =>
        FilterToOfferedSecurityTokens(ShieldSupportedSecurityTokens, offerHidCrescendo);

    // Returns currently offered security token types plus stored security token types.
    public static List<string> GetOfferedSecurityTokens(bool offerHidCrescendo, List<string> storedSecurityTokenTypes)
    {
        // A null stored list throws here, not later inside the Where lambda.
        ArgumentNullException.ThrowIfNull(storedSecurityTokenTypes);

        var offeredSecurityTokenTypes = GetOfferedSecurityTokens(offerHidCrescendo);

        // Filtering the master list, rather than joining the two lists, keeps master order and
        // avoids duplicates. A stored HID Crescendo 4000 is kept even when it is not offered, and
        // stored names outside the master list are dropped.
        return ShieldSupportedSecurityTokens
            .Where(securityTokenType =>
                offeredSecurityTokenTypes.Contains(securityTokenType) ||
                storedSecurityTokenTypes.Contains(securityTokenType))
            .ToList();
    }

    // If HID is offered, returns a copy of securityTokenTypes. Otherwise, removes HID.
    public static List<string> FilterToOfferedSecurityTokens(List<string> securityTokenTypes, bool offerHidCrescendo)
    {
        ArgumentNullException.ThrowIfNull(securityTokenTypes);

        if (offerHidCrescendo)
        {
            // Returns a new list, so callers can change the result without altering the argument,
            // even when the argument is one of the shared static lists.
            return new List<string>(securityTokenTypes);
        }

        // Removes each exact HID Crescendo 4000 string by ordinal comparison, so differently cased
        // or padded names pass through.
        return securityTokenTypes
            .Where(securityTokenType => securityTokenType != HidCrescendo4000)
            .ToList();
    }

    public static bool CanAttest(string securityTokenType)
    {
        // Returns true for anything that is neither legacy nor FIDO-only, including null, unknown
        // names and models outside the master list. With the current lists, only HID Crescendo
        // 4000 and AuthenTrend ATKey.Pro return false.
        return !ShieldLegacySecurityTokens
            .Concat(ShieldFidoOnlySecurityTokens)
            .Distinct()
            .ToList()
            .Contains(securityTokenType);
    }

    // Excludes legacy tokens other than management-key unblock tokens, FIDO-only
    // tokens, and tokens without a PUK.
    public static bool CanAdminBootstrap(string securityTokenType)
    {
        // With the current lists, legacy minus unblock is empty, and then ATKey.Pro and the two
        // biometric YubiKeys are added. As a result, HID Crescendo 4000 passes while those three
        // fail.
        var excessSecurityTokenTypes = ShieldLegacySecurityTokens
            .Except(ShieldManagementKeyUnblockSecurityTokens)
            .Concat(ShieldFidoOnlySecurityTokens)
            .Concat(ShieldNoPukSecurityTokens)
            .Distinct()
            .ToList();

        // Null and unknown names fail the first test and return false.
        return ShieldSupportedSecurityTokens.Contains(securityTokenType) &&
            !excessSecurityTokenTypes.Contains(securityTokenType);
    }

    // FIDO-only tokens cannot hold a smart card certificate credential.
    public static bool CanHoldCertificate(string securityTokenType)
    {
        // Any non-null name, even an unknown one, counts as able to hold a certificate unless it
        // is FIDO-only.
        ArgumentNullException.ThrowIfNull(securityTokenType);

        return !ShieldFidoOnlySecurityTokens.Contains(securityTokenType);
    }

    public static bool CanHoldPasskey(string securityTokenType)
    {
        ArgumentNullException.ThrowIfNull(securityTokenType);
        // Unlike CanHoldCertificate, unknown names return false, because this tests inclusion
        // rather than exclusion.
        return ShieldPasskeySecurityTokens.Contains(securityTokenType);
    }

    public static bool CanHoldPasskey(string securityTokenType, bool fido2TurnedOff)
    {
        ArgumentNullException.ThrowIfNull(securityTokenType);

        // The switch matters only for models in the optional FIDO2 list. For example, HID
        // Crescendo 4000 with fido2TurnedOff true returns false, while YubiKey 5 USB A NFC still
        // returns true.
        var fido2TurnedOffForToken = fido2TurnedOff &&
            ShieldOptionalFido2SecurityTokens.Contains(securityTokenType);

        return CanHoldPasskey(securityTokenType) && !fido2TurnedOffForToken;
    }

    public static bool CanReturnToInventory(string securityTokenType)
    {
        ArgumentNullException.ThrowIfNull(securityTokenType);

        // Trims surrounding whitespace before matching, so " HID Crescendo 4000 " is also refused.
        // The other checks do not trim.
        return !ShieldLegacySecurityTokens.Contains(securityTokenType.Trim());
    }

    public static bool CanHoldAnyCredential(
        string securityTokenType,
        bool smartCardEnabled,
        bool fido2Enabled)
    {
        ArgumentNullException.ThrowIfNull(securityTokenType);

        // Each credential kind needs both its feature flag and the model's ability. For example,
        // ATKey.Pro with only smart card enabled returns false because it is FIDO-only. The
        // passkey check here ignores any FIDO2 turn-off.
        var canHoldSmartCard = smartCardEnabled && CanHoldCertificate(securityTokenType);
        var canHoldPasskey = fido2Enabled && CanHoldPasskey(securityTokenType);

        return canHoldSmartCard || canHoldPasskey;
    }

    // Removes the Yubico FIPS flag before comparing against an attested model.
    public static byte GetYubicoBaseFormFactor(byte formFactor) =>
        (byte)(formFactor & ~YubicoFipsFormFactorFlag);

    public static bool CouldBeAttestedSecurityToken(string reportedSecurityTokenType, string attestedSecurityTokenType)
    {
        // Identical names match before any table lookup, including two nulls. A null that is not
        // matched here reaches the dictionary lookup, which throws for a null key.
        if (string.Equals(reportedSecurityTokenType, attestedSecurityTokenType, StringComparison.Ordinal))
        {
            return true;
        }

        // The single & runs both lookups, so a match needs both names in the table and the
        // reported byte equal to the attested byte with the FIPS flag cleared. For example,
        // reported YK5C (0x03) against attested YK5CFIPS (0x83, cleared to 0x03) matches. Reported
        // YK5CFIPS against attested YK5C does not, because the reported byte is not cleared.
        return YubiKeyAttestedFormFactors.TryGetValue(reportedSecurityTokenType, out var reportedFormFactor) &
            YubiKeyAttestedFormFactors.TryGetValue(attestedSecurityTokenType, out var attestedFormFactor) &&
            reportedFormFactor == GetYubicoBaseFormFactor(attestedFormFactor);
    }
}
