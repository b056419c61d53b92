/*
 * Carries an issued certificate as PEM text, together with its issuing and root CA certificates
 * and its subject name, as JSON under keys that match the property names.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldRadSecCertificateModel
{
	[JsonPropertyName("SubjectName")]
	public string SubjectName { get; set; } = string.Empty;

	[JsonPropertyName("CertificatePEM")]
	public string CertificatePEM { get; set; } = string.Empty;

	[JsonPropertyName("IssuingCACertificatePEM")]
	public string IssuingCACertificatePEM { get; set; } = string.Empty;

	[JsonPropertyName("RootCACertificatePEM")]
	public string RootCACertificatePEM { get; set; } = string.Empty;

	/// <summary>
	/// The deserializer uses this empty constructor and then sets each property, so JSON members
	/// that are absent keep their empty-string defaults.
	/// </summary>
	[JsonConstructor()]
	public ShieldRadSecCertificateModel() { }

	public ShieldRadSecCertificateModel(string subjectName, string certificatePEM, string issuingCACertificatePEM, string rootCACertificatePEM)
	{
		SubjectName = subjectName;
		CertificatePEM = certificatePEM;
		IssuingCACertificatePEM = issuingCACertificatePEM;
		RootCACertificatePEM = rootCACertificatePEM;
	}
}
