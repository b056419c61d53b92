using System.Collections.Generic;
using SSHManWeb.Shared.Models;

namespace SSHCertificatesClientSide.Models
{
    /// <summary>
    /// One page of an Azure Resource Manager list: the items, and the link to the next page when
    /// there is one.
    /// </summary>
    public class ARMPagedResultModel<T>
    {
        public List<T> Value { get; set; } = new List<T>();
        public string NextLink { get; set; }
    }

    public class ARMSubscriptionResultModel : ARMPagedResultModel<SubscriptionValue> { }
    public class ARMAKVResultModel : ARMPagedResultModel<AKVResultChild> { }
    public class ARMIoTHubResultModel : ARMPagedResultModel<IoTHubResultChild> { }
    public class ARMDeviceProvisioningResultModel : ARMPagedResultModel<DPSResultChild> { }
    public class ARMRBACResponseModel : ARMPagedResultModel<ARMACLs> { }

    /// <summary>
    /// A resource of a subscription as ARM lists it.
    /// </summary>
    public class ARMResourceChild
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Location { get; set; }
    }

    public class AKVResultChild : ARMResourceChild { }
    public class IoTHubResultChild : ARMResourceChild { }
    public class DPSResultChild : ARMResourceChild { }

    /// <summary>
    /// A role assignment: which role a principal holds at which scope.
    /// </summary>
    public class ARMACLs
    {
        public ARMACLProperties Properties { get; set; }
    }

    public class ARMACLProperties
    {
        public string Scope { get; set; }
        public string RoleDefinitionId { get; set; }
    }

    /// <summary>
    /// ARM's error body, {"error": {"code": ..., "message": ...}}; Message is the error's message.
    /// </summary>
    public class ARMError
    {
        public ARMErrorDetail Error { get; set; }
        public string Message => Error?.Message;
    }

    public class ARMErrorDetail
    {
        public string Message { get; set; }
    }
}
