/*
 * Describes one server as a JSON record: its location, privacy flag, name and IP addresses, plus
 * its RADIUS TLS server certificate, thumbprint, expiry and CA certificate PEM; the attributes fix
 * the JSON keys in mixed casing, so renaming a property leaves the wire format unchanged.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public record ServerDetails
{
  public ServerDetails()
  {
    // All members are required and this constructor lacks SetsRequiredMembers, so callers still
    // must supply IpAddresses, replacing this empty list.
    IpAddresses = new List<string>();
  }
  
  [JsonPropertyName("location")]
  public required string Location { get; set; }
  
  [JsonPropertyName("IsPrivate")]
  public required bool IsPrivate { get; set; }
  
  [JsonPropertyName("server_name")]
  public required string ServerName { get; set; }
  
  [JsonPropertyName("ipaddresses")]
  public required IList<string> IpAddresses { get; init; }
  
  [JsonPropertyName("RadiusTlsServerCertificateCommonName")]
  public required string RadiusTlsServerCertificateCommonName { get; set; }
  
  [JsonPropertyName("RadiusTlsServerCertificateThumbprint")]
  public required string RadiusTlsServerCertificateThumbprint { get; set; }
  
  /// <summary>
  /// Required yet nullable: the key must be set, but its value may be null.
  /// </summary>
  [JsonPropertyName("RadiusTlsServerCertificateExpirationDate")]
  public required DateTime? RadiusTlsServerCertificateExpirationDate { get; set; }
    
  [JsonPropertyName("RadiusTlsServerCertificatePem")]
  public required string RadiusTlsServerCertificatePem { get; set; }
  
  [JsonPropertyName("RadiusTlsServerCACertificatePem")]
  public required string RadiusTlsServerCACertificatePem { get; set; }
}
