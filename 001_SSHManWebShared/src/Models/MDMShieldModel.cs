/*
 * Describes an MDM integration option in two parts. Catalog fields include its name, docs link,
 * provider and which enrollment methods it uses. Per-user state includes whether it is selected
 * and the credentials or provider URL entered for it. ApplyDefinition refreshes catalog fields
 * from a definition while keeping the key and user state, and HasRequiredCredentials checks that a
 * selected option has the input its flags demand.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class MDMShieldModel
{
    [JsonConstructor]
    public MDMShieldModel() { }

    /// <summary>
    /// Sets the catalog fields and initial selection. AutoSetup, its docs URL, the credentials, the
    /// provider URL and the saved-secret flag keep their defaults.
    /// </summary>
    public MDMShieldModel(string mdmKey, string mdmName, string mdmDocsURL, bool selectedByDefault, bool needsCredentials, bool needsProviderURL, string providerName, bool usesIntuneSCEP, bool usesStaticSCEP, bool usesACME, bool requiresMobileConfig)
    {
        MDMKey = mdmKey;
        MDMName = mdmName;
        MDMDocsURL = mdmDocsURL;
        MDMSelected = selectedByDefault;
        MDMNeedsCredentials = needsCredentials;
        MDMNeedsProviderURL = needsProviderURL;
        MDMProviderName = providerName;
        MDMUsesIntuneSCEP = usesIntuneSCEP;
        MDMUsesStaticSCEP = usesStaticSCEP;
        MDMUsesACME = usesACME;
        RequiresMobileConfig = requiresMobileConfig;
    }

    /// <summary>
    /// Copies all seventeen properties, including the entered username and password, so the copy
    /// can be edited without touching the source.
    /// </summary>
    public MDMShieldModel(MDMShieldModel mdmToCopy)
    {
        MDMKey = mdmToCopy.MDMKey;
        MDMName = mdmToCopy.MDMName;
        MDMDocsURL = mdmToCopy.MDMDocsURL;
        MDMSelected = mdmToCopy.MDMSelected;
        MDMNeedsCredentials = mdmToCopy.MDMNeedsCredentials;
        MDMNeedsProviderURL = mdmToCopy.MDMNeedsProviderURL;
        MDMProviderName = mdmToCopy.MDMProviderName;
        MDMUsesIntuneSCEP = mdmToCopy.MDMUsesIntuneSCEP;
        MDMUsesStaticSCEP = mdmToCopy.MDMUsesStaticSCEP;
        MDMUsesACME = mdmToCopy.MDMUsesACME;
        RequiresMobileConfig = mdmToCopy.RequiresMobileConfig;
        AutoSetup = mdmToCopy.AutoSetup;
        AutoSetupDocsURL = mdmToCopy.AutoSetupDocsURL;
        MDMUsername = mdmToCopy.MDMUsername;
        MDMPassword = mdmToCopy.MDMPassword;
        MDMSecretSaved = mdmToCopy.MDMSecretSaved;
        MDMProviderURL = mdmToCopy.MDMProviderURL;
    }

    /// <summary>
    /// Leaves MDMKey, MDMSelected, MDMUsername, MDMPassword, MDMSecretSaved and MDMProviderURL
    /// unchanged, so user input survives while descriptive fields are refreshed.
    /// </summary>
    public void ApplyDefinition(MDMShieldModel definition)
    {
        MDMName = definition.MDMName;
        MDMDocsURL = definition.MDMDocsURL;
        MDMNeedsCredentials = definition.MDMNeedsCredentials;
        MDMNeedsProviderURL = definition.MDMNeedsProviderURL;
        MDMProviderName = definition.MDMProviderName;
        MDMUsesIntuneSCEP = definition.MDMUsesIntuneSCEP;
        MDMUsesStaticSCEP = definition.MDMUsesStaticSCEP;
        MDMUsesACME = definition.MDMUsesACME;
        RequiresMobileConfig = definition.RequiresMobileConfig;
        AutoSetup = definition.AutoSetup;
        AutoSetupDocsURL = definition.AutoSetupDocsURL;
    }

    public bool HasRequiredCredentials()
    {
        // An option that is not selected needs nothing, so it passes regardless of its other
        // fields.
        if (!MDMSelected)
        {
            return true;
        }

        // The provider URL check runs before the credential check, so a missing URL fails even
        // when no credentials are needed.
        if (MDMNeedsProviderURL && string.IsNullOrWhiteSpace(MDMProviderURL))
        {
            return false;
        }

        if (!MDMNeedsCredentials)
        {
            return true;
        }

        if (string.IsNullOrWhiteSpace(MDMUsername))
        {
            return false;
        }

        // A blank password still passes when a secret was saved earlier. For example, a selected
        // option with a username, an empty password and MDMSecretSaved true returns true; with
        // MDMSecretSaved false it returns false.
        return !string.IsNullOrWhiteSpace(MDMPassword) || MDMSecretSaved;
    }

    [JsonPropertyName("MDMKey")]
    public string MDMKey { get; set; } = string.Empty;

    [JsonPropertyName("MDMName")]
    public string MDMName { get; set; } = string.Empty;

    [JsonPropertyName("MDMDocsURL")]
    public string MDMDocsURL { get; set; } = string.Empty;

    [JsonPropertyName("MDMSelected")]
    public bool MDMSelected { get; set; } = false;

    [JsonPropertyName("MDMNeedsCredentials")]
    public bool MDMNeedsCredentials { get; set; } = false;

    [JsonPropertyName("MDMNeedsProviderURL")]
    public bool MDMNeedsProviderURL { get; set; } = false;

    [JsonPropertyName("MDMProviderName")]
    public string MDMProviderName { get; set; } = string.Empty;

    [JsonPropertyName("MDMUsesIntuneSCEP")]
    public bool MDMUsesIntuneSCEP { get; set; } = false;

    [JsonPropertyName("MDMUsesStaticSCEP")]
    public bool MDMUsesStaticSCEP { get; set; } = false;

    [JsonPropertyName("MDMUsesACME")]
    public bool MDMUsesACME { get; set; } = false;

    [JsonPropertyName("RequiresMobileConfig")]
    public bool RequiresMobileConfig { get; set; } = false;

    [JsonPropertyName("AutoSetup")]
    public bool AutoSetup { get; set; } = false;

    [JsonPropertyName("AutoSetupDocsURL")]
    public string AutoSetupDocsURL { get; set; } = string.Empty;

    [JsonPropertyName("MDMUsername")]
    public string MDMUsername { get; set; } = string.Empty;

    [JsonPropertyName("MDMPassword")]
    public string MDMPassword { get; set; } = string.Empty;

    /// <summary>
    /// Lets HasRequiredCredentials accept a blank MDMPassword.
    /// </summary>
    [JsonPropertyName("MDMSecretSaved")]
    public bool MDMSecretSaved { get; set; } = false;

    [JsonPropertyName("MDMProviderURL")]
    public string MDMProviderURL { get; set; } = string.Empty;
}
