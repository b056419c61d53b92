/*
 * Describes the choices a certificate request may use: whether the CA is ready, the subject, key
 * and hash algorithms, network profiles, a maximum lifetime in days and the EKU strings on offer,
 * all exchanged as JSON.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class ShieldRadSecCertificateOptionsModel
{
	[JsonPropertyName("CertificateAuthorityReady")]
	public bool CertificateAuthorityReady { get; set; }

	[JsonPropertyName("SubjectName")]
	public string SubjectName { get; set; } = string.Empty;

	[JsonPropertyName("KeyAlgorithm")]
	public string KeyAlgorithm { get; set; } = string.Empty;

	[JsonPropertyName("HashAlgorithm")]
	public string HashAlgorithm { get; set; } = string.Empty;

	[JsonPropertyName("NetworkProfiles")]
	public List<ShieldRadSecNetworkProfileModel> NetworkProfiles { get; set; } = [];

	/// <summary>
	/// Reads as zero when the JSON leaves it out, since nothing else sets it on that path.
	/// </summary>
	[JsonPropertyName("MaxCertLifeDays")]
	public int MaxCertLifeDays { get; set; }

	[JsonPropertyName("AvailableEKUs")]
	public List<string> AvailableEKUs { get; set; } = [];

	[JsonConstructor()]
	public ShieldRadSecCertificateOptionsModel() { }

	public ShieldRadSecCertificateOptionsModel(bool certificateAuthorityReady, string subjectName, string keyAlgorithm, string hashAlgorithm, List<ShieldRadSecNetworkProfileModel> networkProfiles, int maxCertLifeDays, List<string> availableEKUs)
	{
		CertificateAuthorityReady = certificateAuthorityReady;
		SubjectName = subjectName;
		KeyAlgorithm = keyAlgorithm;
		HashAlgorithm = hashAlgorithm;
		// Both lists are stored by reference, not copied, so later changes the caller makes to
		// them show through this object.
		NetworkProfiles = networkProfiles;
		MaxCertLifeDays = maxCertLifeDays;
		AvailableEKUs = availableEKUs;
	}
}
