/*
 * Request body that pairs a PEM certificate signing request with subscription and policy
 * identifiers, as JSON under property-named keys.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldRadSecCertificateRequestModel
{
	[JsonPropertyName("SubscriptionID")]
	public string SubscriptionID { get; set; } = string.Empty;

	[JsonPropertyName("PolicyID")]
	public string PolicyID { get; set; } = string.Empty;

	[JsonPropertyName("CertificateRequestPEM")]
	public string CertificateRequestPEM { get; set; } = string.Empty;

	/// <summary>
	/// JSON deserialization goes through this empty constructor, so identifiers missing from the
	/// body stay empty strings rather than null.
	/// </summary>
	[JsonConstructor()]
	public ShieldRadSecCertificateRequestModel() { }

	public ShieldRadSecCertificateRequestModel(string subscriptionID, string policyID, string certificateRequestPEM)
	{
		SubscriptionID = subscriptionID;
		PolicyID = policyID;
		CertificateRequestPEM = certificateRequestPEM;
	}
}
