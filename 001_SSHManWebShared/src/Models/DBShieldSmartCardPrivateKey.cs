/*
 * Holds one user's private key in encrypted PEM form, alongside its public key and algorithm name,
 * keyed by tenant, user name and object ID. StringLength limits cap the tenant and object IDs at
 * 40 characters and the user name and algorithm at 256. The constructor copies its arguments
 * without checking them, so these limits apply only where validation is run.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// A smart-card private key, stored in encrypted PEM form together with its public key.
/// </summary>
public class DBShieldSmartCardPrivateKey
{
	[JsonPropertyName("TenantID")]
	[StringLength(40, ErrorMessage = "TenantID cannot be longer than 40 characters.")]
	public string TenantID { get; set; } = string.Empty;

	[JsonPropertyName("UserName")]
	[StringLength(256, ErrorMessage = "UserName cannot be longer than 256 characters.")]
	public string UserName { get; set; } = string.Empty;

	[JsonPropertyName("UserObjectID")]
	[StringLength(40, ErrorMessage = "UserObjectID cannot be longer than 40 characters.")]
	public string UserObjectID { get; set; } = string.Empty;

	[JsonPropertyName("Algorithm")]
	[StringLength(256, ErrorMessage = "Algorithm cannot be longer than 256 characters.")]
	public string Algorithm { get; set; } = string.Empty;

	[JsonPropertyName("EncryptedPrivateKeyPem")]
	public string EncryptedPrivateKeyPem { get; set; } = string.Empty;

	[JsonPropertyName("PublicKeyPem")]
	public string PublicKeyPem { get; set; } = string.Empty;

	/// <summary>
	/// Defaults to the UTC time of construction; deserialization replaces it when the JSON holds a
	/// value.
	/// </summary>
	[JsonPropertyName("CreateDate")]
	public DateTimeOffset CreateDate { get; set; } = DateTimeOffset.UtcNow;

	[JsonConstructor]
	public DBShieldSmartCardPrivateKey()
	{
	}

	public DBShieldSmartCardPrivateKey(
		string tenantID,
		string userName,
		string userObjectID,
		string algorithm,
		string encryptedPrivateKeyPem,
		string publicKeyPem)
	{
		TenantID = tenantID;
		UserName = userName;
		UserObjectID = userObjectID;
		Algorithm = algorithm;
		EncryptedPrivateKeyPem = encryptedPrivateKeyPem;
		PublicKeyPem = publicKeyPem;
	}
}
