using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// CA Key Model To be stored in the Database/KeyVaults
    /// </summary>

    public class DBCAKeys
    {
        /// <summary>
        /// Create Default Object
        /// </summary>
        public DBCAKeys()
        {

        }

        /// <summary>
        /// Create object based on Old Key Object and new Public Key
        /// </summary>
        /// <param name="oldkey"></param>
        /// <param name="newKey"></param>
        public DBCAKeys(DBCAKeys oldkey, string newKey)
        {
            // Copies the key under a new record id. Only the key field changes; the public key,
            // private key location and tenant fields are shared with the old record.
            GrandparentPolicyID = newKey;
            PublicKey = oldkey.PublicKey;
            PrivateKeyLocation = oldkey.PrivateKeyLocation;
            HSMBacked = oldkey.HSMBacked;
            CertType = oldkey.CertType;
            TenantID = oldkey.TenantID;
            OwningTenantID = oldkey.OwningTenantID;
            
        }

        /// <summary>
        /// SubscriptionID, guid of the VM and also id of the CAKEY record. ID to search for!
        /// </summary>
        [Required]
        [Key]
        public string GrandparentPolicyID { get; set; }

        /// <summary>
        /// Public Key to be distributed
        /// </summary>
        [Required]
        public string PublicKey { get; set; }

        /// <summary>
        /// Key Vault ID location where the private key is stored
        /// </summary>
        [Required]
        public string PrivateKeyLocation { get; set; }

        /// <summary>
        /// If True, use other static methods in SSHAPIKeys under SignClientKey region to sign new key with HSM
        /// </summary>
        [Required]
        public bool HSMBacked { get; set; }

        /// <summary>
        /// User or Host
        /// </summary>
        [Required]
        public string CertType { get; set; }

        /// <summary>
        /// TenantID, not supported yet
        /// </summary>
        [Required]
        public string TenantID { get; set; }

        /// <summary>
        /// Tenant where this resource is owned (used for adminlogin)
        /// </summary>
        [Required]
        public string OwningTenantID { get; set; }
    }
}
