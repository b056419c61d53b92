/*
 * Request to revoke a smart card certificate, named by the issuing CA's ID and the certificate
 * thumbprint as strings and sent as JSON.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldRevokeSmartCardCertificateRequestModel
{
	[JsonPropertyName("CAID")]
	public string CAID { get; set; } = string.Empty;

	[JsonPropertyName("CertificateThumbprint")]
	public string CertificateThumbprint { get; set; } = string.Empty;

	[JsonConstructor()]
	public ShieldRevokeSmartCardCertificateRequestModel() { }

	public ShieldRevokeSmartCardCertificateRequestModel(string caID, string certificateThumbprint)
	{
		CAID = caID;
		CertificateThumbprint = certificateThumbprint;
	}
}
