/*
 * Plain data holder that pairs a display name with an identifier string.
 */
namespace SSHManWeb.Shared.Models;

public class SPGraphModel
{
    public string DisplayName { get; set; }
    public string Id { get; set; }
}
