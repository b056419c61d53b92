/*
 * Three product identifiers, numbered 0 to 2 in declaration order.
 */
namespace SSHManWeb.Shared.Models
{
public enum CyretroProduct
{
    EZCA,
    EZRADIUS,
    EZSSH
}
}
