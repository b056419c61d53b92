/*
 * Describes one certificate issued to a user, with its serial number, owner, the key slot it
 * belongs to, and its request and expiry timestamps.
 */
using System.Text.Json.Serialization;
namespace SSHManWeb.Shared.Models;
public class ShieldIdentityCertificate
{
    [JsonPropertyName("CertificateSerialNumber")]
    public string CertificateSerialNumber { get; set; } = string.Empty;

    [JsonPropertyName("UserName")]
    public string UserName { get; set; } = string.Empty;

    [JsonPropertyName("KeySlot")]
    public string KeySlot { get; set; } = string.Empty;

    [JsonPropertyName("RequestDate")]
    public DateTimeOffset RequestDate { get; set; }

    [JsonPropertyName("ExpiryDate")]
    public DateTimeOffset ExpiryDate { get; set; }

    /// <summary>
    /// Leaves both timestamps at the default DateTimeOffset value, not the current time, until
    /// deserialization or assignment sets them.
    /// </summary>
    [JsonConstructor]
    public ShieldIdentityCertificate() { }

    public ShieldIdentityCertificate(string certificateSerialNumber, string userName, string keySlot, DateTimeOffset requestDate, DateTimeOffset expiryDate)
    {
        CertificateSerialNumber = certificateSerialNumber;
        UserName = userName;
        KeySlot = keySlot;
        RequestDate = requestDate;
        ExpiryDate = expiryDate;
    }
}
