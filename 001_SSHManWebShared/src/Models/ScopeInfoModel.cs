/*
 * Describes an access scope, either a whole subscription or one resource group, with a display
 * label and a type tag taken from the two constants. Equality and hashing use Scope alone.
 */
namespace SSHManWeb.Shared.Models;

public class ScopeInfoModel
{
    public ScopeInfoModel() { }
    public ScopeInfoModel(SubscriptionValue sub)
    {
        this.Scope = sub.Id;
        this.DisplayName = sub.DisplayName;
        this.ScopeType = ScopeInfoModel.SubString;
    }
    public ScopeInfoModel(string scope)
    {
        this.Scope = scope;
        // Reads segments 2 and 4 of the path. For "/subscriptions/abc/resourceGroups/rg1" this
        // gives "rg1 (from subscription: abc)". A path with fewer than five segments throws
        // IndexOutOfRangeException.
        this.DisplayName = scope.Split('/')[4] + " (from subscription: " + scope.Split('/')[2] +")";
        this.ScopeType = ScopeInfoModel.RGString;
    }

    public override bool Equals(object? obj)
    {
        var other = obj as ScopeInfoModel;
        if (other == null) { return false; }
        return this.Scope.Equals(other.Scope);
    }
    public override int GetHashCode() => Scope.GetHashCode();

    public const string SubString = "Subscription";
    public const string RGString = "Resource Group";

    public string? Scope { get; set; }
    public string? DisplayName { get; set; }
    public string? ScopeType { get; set; }
}
