/*
 * Contract carrying a subscription, an issuing CA ID, a CSR and two PEM certificates, all as
 * strings.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
public interface IExternalCAOnboardingModel
{
    string SubscriptionID { get; set; }
    string IssuingCAID { get; set; }
    string CSR { get; set; }
    string ParentPEM { get; set; }
    string IssuingPEM { get; set; }
}
}
