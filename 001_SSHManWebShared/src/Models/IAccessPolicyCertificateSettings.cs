/*
 * Settings contract for certificate-based access policy. It holds the authorization attribute, its
 * prefix and object type; three on/off checks; a list of group IDs; the required EKUs as one
 * string; and the VLAN name with its attribute and prefix settings.
 */
using System.Collections.Generic;

namespace SSHManWeb.Shared.Models
{
public interface IAccessPolicyCertificateSettings
{
    string AuthorizationCertificateAttribute { get; set; }
    string AuthorizationCertificateAttributePrefix { get; set; }
    string AuthorizationCertificateObjectType { get; set; }
    public bool CheckDeviceHealth { get; set; }
    public bool CheckGroupMembership { get; set; }
    public List<string> GroupIDs { get; set; }
    public bool CheckOCSP { get; set; }
    public string RequiredEKUs { get; set; }
    public string VLANName { get; set; }
    public string VLANCertificateAttribute { get; set; }
    public string VLANCertificateAttributePrefix { get; set; }
}
}
