/*
 * Returns the product's ToString text lower-cased with invariant culture rules.
 */
namespace SSHManWeb.Shared.Models;

public static class ProductExtensions
{
    public static string ToCliString(this CyretroProduct product)
    {
        return product.ToString().ToLowerInvariant();
    }
}
