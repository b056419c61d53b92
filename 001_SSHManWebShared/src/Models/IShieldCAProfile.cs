/*
 * Contract for a CA profile record. It holds tenant, subscription and profile IDs; an endpoint
 * URL; parent and issuing CA IDs with their PEM certificates; a template, a location and a pending
 * CSR; and two setup flags.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
public interface IShieldCAProfile
{
    string TenantID { get; set; }
    string SubscriptionID { get; set; }
    string ProfileID { get; set; }
    string EZCAUrl { get; set; }
    string ParentCAID { get; set; }
    string ParentPEMCertificate { get; set; }
    string IssuingCAID { get; set; }
    string IssuingCATemplate { get; set; }
    string IssuingPEMCertificate { get; set; }
    string CALocation { get; set; }
    string PendingCSR { get; set; }
    bool ExternalRootCA { get; set; }
    bool FinishedSetup { get; set; }
}
}
