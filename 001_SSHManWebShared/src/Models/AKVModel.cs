/*
 * Carries a vault name and location pair under fixed JSON property names. It is built empty for
 * deserialization, copied from a stored vault-usage record, or set from two strings.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class AKVModel
    {
        public AKVModel()
        {
        }
        public AKVModel(DBVaultUsageInformation byokKeyvault)
        {
            VaultLocation = byokKeyvault.VaultLocation;
            VaultVaultName = byokKeyvault.VaultVaultName;
        }

        /// <summary>
        /// Takes the name first and the location second, the reverse of the order in which they are
        /// assigned.
        /// </summary>
        public AKVModel(string vaultName, string vaultLocation)
        {
            VaultLocation = vaultLocation;
            VaultVaultName = vaultName;
        }

        [JsonPropertyName("VaultLocation")]
        public string VaultLocation { get; set; }
        [JsonPropertyName("VaultVaultName")]
        public string VaultVaultName { get; set; }
    }
}
