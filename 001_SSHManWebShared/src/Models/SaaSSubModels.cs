/*
 * Mirrors a SaaS subscription JSON document: the subscription itself plus nested beneficiary,
 * purchaser and term objects. Property names are kept lowercase to match the JSON keys, and every
 * member is optional. Nothing here validates or converts values, so status, plan and date strings
 * reach callers exactly as they were received.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class SaaSSubSubscription
{
    [JsonPropertyName("id")]
    public string? id { get; set; }
    [JsonPropertyName("publisherId")]
    public string? publisherId { get; set; }
    [JsonPropertyName("offerId")]
    public string? offerId { get; set; }
    [JsonPropertyName("name")]
    public string? name { get; set; }
    /// <summary>
    /// Kept as free text. Callers compare the status string themselves.
    /// </summary>
    [JsonPropertyName("saasSubscriptionStatus")]
    public string? saasSubscriptionStatus { get; set; }
    [JsonPropertyName("beneficiary")]
    public SaaSSubBeneficiary? beneficiary { get; set; }
    [JsonPropertyName("purchaser")]
    public SaaSSubPurchaser? purchaser { get; set; }
    [JsonPropertyName("planId")]
    public string? planId { get; set; }
    [JsonPropertyName("term")]
    public SaaSSubTerm? term { get; set; }
    /// <summary>
    /// Both flags read as false when their keys are missing from the JSON.
    /// </summary>
    [JsonPropertyName("isTest")]
    public bool isTest { get; set; }
    [JsonPropertyName("isFreeTrial")]
    public bool isFreeTrial { get; set; }
    /// <summary>
    /// Stays null when the key is missing, not empty, so callers need a null check before
    /// enumerating.
    /// </summary>
    [JsonPropertyName("allowedCustomerOperations")]
    public List<string>? allowedCustomerOperations { get; set; }
    [JsonPropertyName("sandboxType")]
    public string? sandboxType { get; set; }
    [JsonPropertyName("sessionMode")]
    public string? sessionMode { get; set; }
}

/// <summary>
/// Has the same four fields as SaaSSubPurchaser but is a separate type, so neither can be passed
/// where the other is expected.
/// </summary>
public class SaaSSubBeneficiary
{
    [JsonPropertyName("emailId")]
    public string? emailId { get; set; }
    [JsonPropertyName("objectId")]
    public string? objectId { get; set; }
    [JsonPropertyName("tenantId")]
    public string? tenantId { get; set; }
    [JsonPropertyName("pid")]
    public string? pid { get; set; }
}

public class SaaSSubPurchaser
{
    [JsonPropertyName("emailId")]
    public string? emailId { get; set; }
    [JsonPropertyName("objectId")]
    public string? objectId { get; set; }
    [JsonPropertyName("tenantId")]
    public string? tenantId { get; set; }
    [JsonPropertyName("pid")]
    public string? pid { get; set; }
}

/// <summary>
/// startDate and endDate stay strings, so any date parsing or comparison is left to the caller.
/// </summary>
public class SaaSSubTerm
{
    [JsonPropertyName("termUnit")]
    public string? termUnit { get; set; }
    [JsonPropertyName("startDate")]
    public string? startDate { get; set; }
    [JsonPropertyName("endDate")]
    public string? endDate { get; set; }
}
