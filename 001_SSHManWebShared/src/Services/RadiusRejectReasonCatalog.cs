/*
 * Maps RADIUS log messages to a fixed, ordered list of known reject reasons, each with a key, a
 * display name, a match substring and help text. Match scans the list in order and returns the
 * first entry whose substring appears in the message, ignoring case, so list order decides between
 * overlapping substrings. CountMatches runs Match over many messages and reports each matched
 * entry with its hit count in catalog order; MatchAll keeps only the entries. FindByKey and
 * GetDisplayName go from a stored key back to an entry and fall back to "Other" for blank keys or
 * the Other key. RadiusRejectReasonCount pairs an entry with a positive count.
 */
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// One known RADIUS reject/error message and the help that goes with it.
/// </summary>
public class RadiusRejectReasonEntry
{
    /// <summary>
    /// Stores each argument as given, without checks. The guide URL and its anchor text are
    /// optional and default to null.
    /// </summary>
    public RadiusRejectReasonEntry(
        string key,
        string displayName,
        string containsMatchString,
        string troubleshootMessage,
        string? troubleshootingGuideUrl = null,
        string? troubleshootingGuideUrlAnchorText = null)
    {
        Key = key;
        DisplayName = displayName;
        ContainsMatchString = containsMatchString;
        TroubleshootMessage = troubleshootMessage;
        TroubleshootingGuideUrl = troubleshootingGuideUrl;
        TroubleshootingGuideUrlAnchorText = troubleshootingGuideUrlAnchorText;
    }

    /// <summary>
    /// Key of the reject reason, e.g. "MacBypassPolicyMissing".
    /// </summary>
    public string Key { get; }

    /// <summary>
    /// Name the portal shows, e.g. "No policy allows MAC bypass".
    /// </summary>
    public string DisplayName { get; }

    /// <summary>
    /// Substring that Match looks for anywhere in a log message, ignoring case; it does not have to
    /// be the whole message.
    /// </summary>
    public string ContainsMatchString { get; }
    /// <summary>
    /// Explanation of the reason and the next step, written for the person reading the log.
    /// </summary>
    public string TroubleshootMessage { get; }
    /// <summary>
    /// Null for entries that have no guide, such as ClientTimedOut.
    /// </summary>
    public string? TroubleshootingGuideUrl { get; }
    /// <summary>
    /// May be null even when a URL is set, as it is for InvalidCertificateChain.
    /// </summary>
    public string? TroubleshootingGuideUrlAnchorText { get; }
}

/// <summary>
/// A reject reason together with how many authentication requests hit it.
/// </summary>
public class RadiusRejectReasonCount
{
    /// <summary>
    /// CountMatches creates one of these only for entries with at least one match, and the count
    /// check here enforces that rule for every other caller too.
    /// </summary>
    public RadiusRejectReasonCount(RadiusRejectReasonEntry reason, int count)
    {
        ArgumentNullException.ThrowIfNull(reason);
        // Zero or a negative count throws ArgumentOutOfRangeException, so a count of 0 never
        // appears in results.
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(count);

        Reason = reason;
        Count = count;
    }

    /// <summary>
    /// The matched catalog entry itself, held by reference, so its help fields are available
    /// together with the count.
    /// </summary>
    public RadiusRejectReasonEntry Reason { get; }
    public int Count { get; }
}

/// <summary>
/// Catalog of known RADIUS reject/error messages and their troubleshooting help.
/// </summary>
public static class RadiusRejectReasonCatalog
{
    /// <summary>
    /// Key for "Other": a reject reason this catalog does not recognize.
    /// Never added to <see cref="Entries"/>.
    /// </summary>
    public const string OtherReasonKey = "Other";

    /// <summary>
    /// Returned by GetDisplayName for blank keys and for OtherReasonKey.
    /// </summary>
    public const string OtherDisplayName = "Other";

    /// <summary>
    /// Order matters because Match returns the first hit. MacBypassPolicyMissing and
    /// PasswordPolicyMissing both contain the NoMatchingPolicy text, so they sit before it; placed
    /// after it, their messages would be reported as NoMatchingPolicy. The capacity of 20 equals
    /// the entry count. Keys must stay distinct and different from "Other", since CountMatches and
    /// FindByKey treat the key as an entry's identity.
    /// </summary>
    public readonly static List<RadiusRejectReasonEntry> Entries = new(20)
    {
        new(
            key: "MacBypassPolicyMissing",
            displayName: "No policy allows MAC bypass",
            containsMatchString: "No matching access policies that allow MAC authentication bypass with the provided MAC address",
            troubleshootMessage: "Your logs show that no access policy allows MAC authentication bypass for the MAC address that was presented.",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/how-to-configure-local-radius-users/how-to-enable-mac-address-bypass/",
            troubleshootingGuideUrlAnchorText: "Click here to see how you can enable MAC address bypass"),
        new(
            key: "PasswordPolicyMissing",
            displayName: "No policy allows password auth",
            containsMatchString: "No matching access policies that allow password authentication",
            troubleshootMessage: "Your logs show that there are no access policies that allow password authentication. If you were just testing connection from your networking device you can ignore this error.",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/create-cloud-radius-network-policies/how-to-create-radius-policy-with-entra-id-passwords/",
            troubleshootingGuideUrlAnchorText: "Click here to see how you can create a policy that allows password authentication"),
        new(
            key: "NoMatchingPolicy",
            displayName: "No matching access policy",
            containsMatchString: "No matching access policies",
            troubleshootMessage: "Your logs show that there are no matching access policies. This could be due to no access policies being created or matching parameters under advanced settings being too strict.",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/how-to-troubleshoot-radius/#no-matching-access-policies",
            troubleshootingGuideUrlAnchorText: "Click here to see how you can troubleshoot this error"),
        new(
            key: "UnregisteredMac",
            displayName: "Unregistered MAC address",
            containsMatchString: "MAC address is not registered",
            troubleshootMessage: "Your logs show an authentication attempt from a MAC address that is not registered for MAC authentication bypass.",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/how-to-configure-local-radius-users/how-to-enable-mac-address-bypass/#how-to-add-mac-addresses-to-mac-address-bypass-in-ezradius-cloud-radius",
            troubleshootingGuideUrlAnchorText: "Click here to see how you can register MAC addresses"),
        new(
            key: "InvalidCertificateChain",
            displayName: "Invalid certificate chain",
            containsMatchString: "Invalid certificate: Failed to build certificate chain to a valid CA",
            troubleshootMessage: "Your logs show that there was a problem validating the certificate your device presented.",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/how-to-troubleshoot-radius/#how-to-troubleshoot-eap-tls-authentication-failure-invalid-certificate"),
        new(
            key: "IncorrectSharedSecret",
            displayName: "Incorrect shared secret",
            containsMatchString: "Incorrect Shared Secret",
            troubleshootMessage: "Your logs show that the shared secret is incorrect. Please ensure that you have the correct shared secret.",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/how-to-troubleshoot-radius/#how-to-troubleshoot-radius-authentication-failure"),
        new(
            key: "ClientTimedOut",
            displayName: "Client timed out",
            containsMatchString: "Error: Client timed out. Client was authenticated but failed to complete the authentication session.",
            troubleshootMessage: "Your logs show that the authentication was successful but the response was not received in time. This could be due to network latency or the device not sending the response in time. If this error persists, please contact support they will help you find the issue."),
        new(
            key: "TlsHandshakeError",
            displayName: "TLS handshake error",
            containsMatchString: "TLS handshake error",
            troubleshootMessage: "Your logs denote a TLS handshake error. This usually occurs when the device does not accept the server certificate or does not support the TLS version required by the RADIUS server.",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/how-to-troubleshoot-radius/#how-to-troubleshoot-tls-handshake-failure"),
        new(
            key: "UsernameNotFound",
            displayName: "Username not found",
            containsMatchString: "Username not found",
            troubleshootMessage: "Your logs show that the local username was not found. If you are trying to authenticate to Entra ID, make sure that your device are set to authenticate with the protocol EAP-TTLS/PAP.",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/how-to-troubleshoot-radius/how-to-troubleshoot-entra-id-radius-authentication/",
            troubleshootingGuideUrlAnchorText: "Click here to read an explanation and how you can fix this"),
        new(
            key: "ClientRejectedCertificate",
            displayName: "Client rejected server certificate",
            containsMatchString: "Client rejected the certificate",
            troubleshootMessage: "Your logs show an error where your device does not trust the RADIUS server certificate.",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/how-to-troubleshoot-radius/#how-to-troubleshoot-tls-handshake-failure"),
        new(
            key: "CrlUnavailable",
            displayName: "CRL could not be downloaded",
            containsMatchString: "Could not download the certificate revocation list (CRL)",
            troubleshootMessage: "Your logs show that a certificate revocation list (CRL) of a certificate in the chain could not be downloaded, so its revocation status is unknown. If that certificate authority does not publish a CRL, enable Ignore CRL on it in the policy (the message names which one).",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/how-to-troubleshoot-radius/#how-to-troubleshoot-eap-tls-authentication-error-validating-crl"),
        new(
            key: "RadSecSharedChainOrganizationCAMissing",
            displayName: "RadSec organization CA missing",
            containsMatchString: "goes through certificate authorities its vendor shares with every customer, but not every organization certificate authority in it is on the RadSec policy",
            troubleshootMessage: "Your logs show a RadSec device whose certificate chain goes through certificate authorities its vendor shares with every customer (for example Cisco Meraki). EZRADIUS trusts those automatically, but every other certificate authority in the chain belongs to your organization and must be added to the RadSec policy. Upload your organization's full certificate bundle; the message lists the missing ones."),
        new(
            key: "RadSecDeviceIssuedBySharedCA",
            displayName: "RadSec device issued by a vendor CA",
            containsMatchString: "is issued directly by a certificate authority its vendor shares with every customer, so it cannot identify a RadSec policy",
            troubleshootMessage: "Your logs show a RadSec device certificate issued directly by a certificate authority its vendor shares with every customer (for example Cisco Meraki), so it cannot tell your organization's devices from anyone else's and cannot be matched to a RadSec policy. Issue the device certificate from your organization's own certificate authority, or pin the device certificate's thumbprint on the policy."),
        new(
            key: "CrlValidationError",
            displayName: "CRL validation error",
            containsMatchString: "Exception occurred when validating the CRL",
            troubleshootMessage: "Your logs shows an error when validating the certificate revocation list (CRL).",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/how-to-troubleshoot-radius/#how-to-troubleshoot-eap-tls-authentication-error-validating-crl"),
        new(
            key: "UnsupportedUserType",
            displayName: "Invalid username format",
            containsMatchString: "Error:Unsupported User Type 'Unknown'. Please see https://aka.ms/msal-net-up",
            troubleshootMessage: "Your logs show an error authenticating to Entra ID because the username was invalid. Make sure that your users enter the full UPN of the user."),
        new(
            key: "EapSessionLost",
            displayName: "EAP session lost",
            containsMatchString: "EAP session was lost",
            troubleshootMessage: "Your logs show an error regarding a lost EAP session. This error occurs when the client stops responding mid authentication and can be caused by many factors.",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/how-to-troubleshoot-radius/#how-to-troubleshoot-radius-eap-session-was-lost"),
        new(
            key: "AdfsNotSupported",
            displayName: "ADFS not supported",
            containsMatchString: "This may occur if there are issues with your ADFS configuration",
            troubleshootMessage: "Your logs show an error with Entra ID authentication. EZRADIUS currently does not support Entra ID via ADFS. It is recommended to do certificate-based authentication with Entra ID object matching.",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/setup-radius-in-mdm/intune/how-to-enable-wifi-certificate-authentication/",
            troubleshootingGuideUrlAnchorText: "Click here to see how you can setup certificate-based authentication with EZRadius"),
        new(
            key: "SubscriptionNotActive",
            displayName: "Subscription not active",
            containsMatchString: "Subscription is not active",
            troubleshootMessage: "It seems like your subscription was deactivated.",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/registering-a-new-tenant/migrate-cloud-radius-azure-subscription/",
            troubleshootingGuideUrlAnchorText: "Click here if this was done by mistake"),
        new(
            key: "EntraIdTimeout",
            displayName: "Entra ID timeout",
            containsMatchString: "Microsoft Entra ID took too long to respond",
            troubleshootMessage: "It seems Microsoft took too long to respond. Don't worry we wait for the response and your next authentication should be successful.",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/how-to-troubleshoot-radius/how-to-troubleshoot-entra-id-radius-authentication/#microsoft-entra-id-took-too-long-to-respond",
            troubleshootingGuideUrlAnchorText: "Click here to learn more"),
        new(
            key: "OpenSslHandshakeFailed",
            displayName: "SSL handshake failed",
            containsMatchString: "SSL Handshake failed with OpenSSL",
            troubleshootMessage: "There are some errors from your device trusting the server certificate, go through the troubleshooting page to see what might be causing it.",
            troubleshootingGuideUrl: "https://www.cyretro.io/docs/cloud-radius/how-to-troubleshoot-radius/#how-to-troubleshoot-tls-handshake-failure",
            troubleshootingGuideUrlAnchorText: "Click here to troubleshoot")
    };

    /// <summary>
    /// Returns the first catalog entry whose match string is contained in the given message,
    /// or null when the message is not a known reject reason.
    /// </summary>
    public static RadiusRejectReasonEntry? Match(string? message)
    {
        // Null, empty or whitespace-only messages match nothing and skip the scan.
        if (string.IsNullOrWhiteSpace(message))
        {
            return null;
        }

        // Entries are tried in list order and the first hit ends the search, so one message maps
        // to at most one entry.
        foreach (RadiusRejectReasonEntry entry in Entries)
        {
            // OrdinalIgnoreCase compares character by character without culture rules; for example
            // "tls HANDSHAKE error: peer closed" matches TlsHandshakeError.
            if (message.Contains(entry.ContainsMatchString, StringComparison.OrdinalIgnoreCase))
            {
                return entry;
            }
        }

        // No substring matched. CountMatches skips such messages, and callers that need a bucket
        // for them use OtherReasonKey.
        return null;
    }

    /// <summary>
    /// Returns each distinct catalog entry matching any of the given messages, in catalog order.
    /// A single authentication request can be rejected for more than one reason, so a page only
    /// one message could cover would hide the rest.
    /// </summary>
    public static List<RadiusRejectReasonEntry> MatchAll(IEnumerable<string?> messages)
    {
        // Copies the sequence into a list for CountMatches and keeps only the entries, dropping
        // the counts. A null sequence makes ToList throw ArgumentNullException.
        return CountMatches(messages.ToList())
            .Select(reasonCount => reasonCount.Reason)
            .ToList();
    }

    /// <summary>
    /// Returns each catalog entry that matches at least one of the given messages together
    /// with the number of messages it matched, in catalog order.
    /// </summary>
    public static List<RadiusRejectReasonCount> CountMatches(List<string?> messages)
    {
        // Guards direct callers, so a null list throws here rather than inside the loop.
        ArgumentNullException.ThrowIfNull(messages);

        // Counts are keyed by entry Key with ordinal comparison; the keys come straight from the
        // catalog, so their case is always the catalog's own.
        Dictionary<string, int> countsByKey = new(StringComparer.Ordinal);

        // Each message adds to at most one entry, the first match, so a message holding two known
        // substrings counts only toward the earlier entry.
        foreach (string? message in messages)
        {
            RadiusRejectReasonEntry? entry = Match(message);
            if (entry != null)
            {
                // GetValueOrDefault yields 0 on the first hit. For example, the messages "Username
                // not found", "unknown" and "USERNAME NOT FOUND" give UsernameNotFound a count of
                // 2, and "unknown" is ignored.
                countsByKey[entry.Key] = countsByKey.GetValueOrDefault(entry.Key) + 1;
            }
        }

        // Walking Entries rather than the dictionary gives catalog order and leaves out unmatched
        // entries, so every count passed on is at least 1.
        return Entries
            .Where(entry => countsByKey.ContainsKey(entry.Key))
            .Select(entry => new RadiusRejectReasonCount(entry, countsByKey[entry.Key]))
            .ToList();
    }

    /// <summary>
    /// Case-insensitive exact match on <see cref="RadiusRejectReasonEntry.Key"/>,
    /// or null when no entry has that key.
    /// </summary>
    public static RadiusRejectReasonEntry? FindByKey(string? key)
    {
        // Blank keys return null without a search.
        if (string.IsNullOrWhiteSpace(key))
        {
            return null;
        }

        // Keys compare ignoring case, so "usernamenotfound" finds UsernameNotFound, and the first
        // entry with the key wins.
        return Entries.FirstOrDefault(entry => entry.Key.Equals(key, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Display name for a reason key; "Other" for an empty key or the
    /// <see cref="OtherReasonKey"/>; the key itself when no entry has it.
    /// </summary>
    public static string GetDisplayName(string? key)
    {
        // Only the exact text "Other" is caught here, by ordinal comparison. "other" goes on to
        // FindByKey, which finds no entry with that key, so "other" itself is returned.
        if (string.IsNullOrWhiteSpace(key) || OtherReasonKey.Equals(key, StringComparison.Ordinal))
        {
            return OtherDisplayName;
        }

        // A key that no entry has, for example "RetiredReason", comes back unchanged as its own
        // display name.
        return FindByKey(key)?.DisplayName ?? key;
    }
}
