/*
 * Holds an optional subscription ID, resource group ID and ACL type.
 */
namespace SSHManWeb.Shared.Models;

public class RBACACLModel
{
    public string? SubscriptionID { get; set; }
    public string? ResourceGroupID { get; set; }
    public string? ACLType { get; set; }
}
