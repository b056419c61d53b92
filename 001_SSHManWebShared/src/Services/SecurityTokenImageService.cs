namespace SSHManWeb.Shared.Services;

/// <summary>
/// Resolves the gallery image that represents a known security-token model.
/// </summary>
public static class SecurityTokenImageService
{
    /// <summary>
    /// Keeps its trailing slash so a file name can be appended directly.
    /// </summary>
    private const string PortalImageFolder = "/images/security-keys/models/";

    /// <summary>
    /// Gets the portal-relative image path for a known security-token model, when one is available.
    /// </summary>
    public static string GetPortalImagePath(string securityTokenType)
    {
        string imageFileName = GetImageFileName(securityTokenType);
        // A null file name means the model is unknown, so the path is null rather than the bare
        // folder.
        return imageFileName == null ? null : PortalImageFolder + imageFileName;
    }

    /// <summary>
    /// Gets the gallery image file name for a known security-token model, when one is available.
    /// </summary>
    public static string GetImageFileName(string securityTokenType)
    {
        // Matching is exact and case-sensitive, so names must match the listed model strings
        // character for character; FIPS, Nano and Legacy variants share a picture with their base
        // model.
        return securityTokenType switch
        {
            "YubiKey 5 USB A NFC" or "YubiKey 5 USB A FIPS" => "yubikey_usba.png",
            "YubiKey 5 USB A Nano" or "YubiKey 5 USB A Nano FIPS" => "yubikey_usba_nano.png",
            "YubiKey 5 USB C NFC" or "YubiKey 5 USB C FIPS" => "yubikey_usbc.png",
            "YubiKey 5 USB C Nano" or "YubiKey 5 USB C Nano FIPS" => "yubikey_usbc_nano.png",
            "YubiKey 5Ci" or "YubiKey 5Ci FIPS" => "yubikey_usbc_lightning.png",
            "YubiKey 5 USB A Biometric" => "yubikey_usba_biometric.png",
            "YubiKey 5 USB C Biometric" => "yubikey_usbc_biometric.png",
            "HID Crescendo C2300" => "hid_crescendo_c2300.png",
            "HID Crescendo 4000" => "hid_crescendo_4000.png",
            "AuthenTrend ATKey.Pro" => "authentrend_atkey_pro.png",
            "AuthenTrend ATKey.Card NFC" => "authentrend_atkey_card.png",
            "FeiTian ePass Card FIDO PIV" => "feitian_epass_card_fido_piv.png",
            "FeiTian ePass FIDO NFC" => "feitian_epass_fido_nfc.png",
            "FeiTian ePass FIDO NFC Plus" or "FeiTian ePass FIDO NFC Plus Legacy" => "feitian_epass_fido_nfc_plus.png",
            "FeiTian BioPass FIDO Pro" => "feitian_biopass_fido_pro.png",
            "PIVKey Smart Card" => "pivkeysmartcard.png",
            _ => null
        };
    }
}
