namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// A Linux VM row of the resource graph.
    /// </summary>
    public class AzureVMResource : AzureRawResource
    {
    }
}
