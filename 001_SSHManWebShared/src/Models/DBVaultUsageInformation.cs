/*
 * Records one Key Vault that is used to store keys. It tracks how many keys the vault holds,
 * whether it is full, and which tenant owns it, along with a test key and its type.
 */
using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models;

public class DBVaultUsageInformation
{
    public DBVaultUsageInformation() { }

    /// <summary>
    /// This overload marks the vault as BYOK and records the owning subscription. The overload at
    /// 592 sets BYOKVault false and leaves OwningSubscription unset. Both start at KeyCount 0 and
    /// not full.
    /// </summary>
    public DBVaultUsageInformation(AKVModel akv, string tenantID, string owningSubscription, string privateKey, string keytype)
    {
        VaultLocation = akv.VaultLocation;
        VaultVaultName = akv.VaultVaultName;
        KeyCount = 0;
        VaultIsFull = false;
        BYOKVault = true;
        OwningTenant = tenantID;
        OwningSubscription = owningSubscription;
        TestPrivateKey = privateKey;
        TestCertType = keytype;
    }

    public DBVaultUsageInformation(AKVModel akv, string privateKey, string keytype, string tenantID)
    {
        VaultLocation = akv.VaultLocation;
        VaultVaultName = akv.VaultVaultName;
        KeyCount = 0;
        VaultIsFull = false;
        BYOKVault = false;
        OwningTenant = tenantID;
        TestPrivateKey = privateKey;
        TestCertType = keytype;
    }

    [Required]
    public string VaultLocation { get; set; }

    /// <summary>
    /// The vault name is the key, so each vault is stored once.
    /// </summary>
    [Required]
    [Key]
    public string VaultVaultName { get; set; }

    [Required]
    public int KeyCount { get; set; }

    [Required]
    public bool VaultIsFull { get; set; }

    public bool BYOKVault { get; set; }

    public string OwningSubscription { get; set; }

    public string OwningTenant { get; set; }

    public string TestPrivateKey { get; set; }

    public string TestCertType { get; set; } = "ssh-rsa";
}
