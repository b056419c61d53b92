/*
 * Identifies a customer lookup by tenant and user GUID strings. Both default to empty and are
 * serialized under their property names.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class StripeCustomerLookup
{
    [JsonPropertyName("AADUserTenant")]
    public string AADUserTenant { get; set; } = string.Empty;

    [JsonPropertyName("AADUserGuid")]
    public string AADUserGuid { get; set; } = string.Empty;

    public StripeCustomerLookup()
    {
    }

    public StripeCustomerLookup(string aadUserTenant, string aadUserGuid)
    {
        AADUserTenant = aadUserTenant;
        AADUserGuid = aadUserGuid;
    }
}
