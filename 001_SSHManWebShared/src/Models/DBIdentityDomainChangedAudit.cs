/*
 * Builds an audit record for one identity domain change by comparing the row before and after,
 * together with its additional domain endings. The constructor takes the identifying columns from
 * the old row when there is one, otherwise from the new row. It renders both ending lists as
 * sorted JSON and hands everything to ComputeChanges, whose entries are serialized into Changes.
 * The snapshot kind from AuditSnapshotKind.FromRows decides between two modes: log every field
 * with one side null, or log only the fields whose text differs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBIdentityDomainChangedAudit
    {

        [JsonPropertyName("SubscriptionID")]
        public string? SubscriptionID { get; set; }

        [JsonPropertyName("TenantID")]
        public string? TenantID { get; set; }

        [JsonPropertyName("ProfileID")]
        public string? ProfileID { get; set; }

        [JsonPropertyName("DomainID")]
        public string? DomainID { get; set; }

        [JsonPropertyName("ChangedBy")]
        public string? ChangedBy { get; set; }

        [JsonPropertyName("ChangedByFriendlyName")]
        public string? ChangedByFriendlyName { get; set; }

        [JsonPropertyName("Action")]
        public string? Action { get; set; }

        /// <summary>
        /// Not mapped by EF but still written to JSON; every record of this type starts with
        /// EventID 6.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [JsonPropertyName("EventID")]
        public int EventID { get; set; } = 6;

        /// <summary>
        /// Stamped with the UTC time when the object is built; a record read from JSON that carries
        /// ChangedDate takes the stored value instead.
        /// </summary>
        [JsonPropertyName("ChangedDate")]
        public DateTimeOffset ChangedDate { get; set; } = DateTimeOffset.UtcNow;

        /// <summary>
        /// JSON array of field changes; "[]" is both the default and what an empty change list
        /// serializes to.
        /// </summary>
        [JsonPropertyName("Changes")]
        public string Changes { get; set; } = "[]";


        /// <summary>
        /// False only when Changes is exactly "[]", for example after an update where every
        /// compared field rendered to the same text.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [JsonIgnore]
        public bool HasChanges => (Changes != "[]");

        /// <summary>
        /// Parameterless constructor that System.Text.Json uses when reading a stored record.
        /// </summary>
        [JsonConstructor]
        public DBIdentityDomainChangedAudit()
        {
        }

        public DBIdentityDomainChangedAudit(
    DBShieldIdentityDomain oldDomain,
    List<IdentityAdditionalDomainEndingDetails> oldDomainEndings,
    DBShieldIdentityDomain newDomain,
    List<IdentityAdditionalDomainEndingDetails> newDomainEndings,
    UserInfoFromClaimsModel changedBy,
    string action)
        {
            // Both ending lists are checked before any property is set, so a null list throws
            // before the object is filled in.
            ArgumentNullException.ThrowIfNull(oldDomainEndings);
            ArgumentNullException.ThrowIfNull(newDomainEndings);

            var snapshot = AuditSnapshotKind.FromRows(oldDomain, newDomain);
            // Identifiers come from the old row when it exists, otherwise from the new row.
            var primary = oldDomain ?? newDomain!;

            TenantID = primary.TenantID;
            SubscriptionID = primary.SubscriptionID;
            ProfileID = primary.ProfileID;
            DomainID = primary.DomainID;

            // changedBy is dereferenced here, so it must not be null.
            ChangedBy = changedBy.UserGuid;
            ChangedByFriendlyName = changedBy.UserName;
            Action = action;

            // A missing row is replaced with an empty instance so ComputeChanges can read its
            // fields without null checks; in the created or deleted case, AddChange discards that
            // side anyway.
            var changes = ComputeChanges(
                oldDomain ?? new DBShieldIdentityDomain(),
                DescribeDomainEndings(oldDomainEndings),
                newDomain ?? new DBShieldIdentityDomain(),
                DescribeDomainEndings(newDomainEndings),
                snapshot);

            Changes = JsonSerializer.Serialize(changes);
        }

        /// <summary>
        /// Canonical (alphabetical) JSON rendering of a domain's additional domain endings, so the Changes diff can show whole
        /// ending strings. Ordering before serialization keeps two tenants with the same endings but different insertion
        /// histories producing identical strings.
        /// </summary>
        private static string DescribeDomainEndings(List<IdentityAdditionalDomainEndingDetails> domainEndings) =>
            JsonSerializer.Serialize(domainEndings.OrderBy(domainEnding => domainEnding.DomainEnding, StringComparer.Ordinal).ToList());

        /// <summary>
        /// Field-by-field delta between the row versions. AdditionalDomainEndings arrives already rendered
        /// as JSON text (see the constructor) and is compared as-is.
        /// </summary>
        private static List<AuditFieldChange> ComputeChanges(
            DBShieldIdentityDomain oldDomain, string oldDomainEndings,
            DBShieldIdentityDomain newDomain, string newDomainEndings,
            AuditSnapshotKind snapshot)
        {
            var changes = new List<AuditFieldChange>();

            AddChange("DomainName", oldDomain.DomainName, newDomain.DomainName);
            AddChange("DomainNameEnabled", oldDomain.DomainNameEnabled, newDomain.DomainNameEnabled);
            AddChange("AdditionalDomainEndings", oldDomainEndings, newDomainEndings);
            AddChange("AllowAllTenantDomains", oldDomain.AllowAllTenantDomains, newDomain.AllowAllTenantDomains);
            AddChange("AgentURL", oldDomain.AgentURL, newDomain.AgentURL);
            AddChange("GovID", oldDomain.GovID, newDomain.GovID);
            AddChange("MFAExistingDomain", oldDomain.MFAExistingDomain, newDomain.MFAExistingDomain);
            AddChange("MFAOtherDomains", oldDomain.MFAOtherDomains, newDomain.MFAOtherDomains);
            AddChange("AllowedOtherDomains", oldDomain.AllowedOtherDomains, newDomain.AllowedOtherDomains);
            AddChange("ITDeskBootstrap", oldDomain.ITDeskBootstrap, newDomain.ITDeskBootstrap);
            AddChange("SmartCardEnabled", oldDomain.SmartCardEnabled, newDomain.SmartCardEnabled);
            AddChange("FIDO2KeyEnabled", oldDomain.FIDO2KeyEnabled, newDomain.FIDO2KeyEnabled);
            AddChange("PhoneEnabled", oldDomain.PhoneEnabled, newDomain.PhoneEnabled);
            AddChange("SecondaryCertEnabled", oldDomain.SecondaryCertEnabled, newDomain.SecondaryCertEnabled);
            AddChange("UseSamePrivateKeyForSecondary", oldDomain.UseSamePrivateKeyForSecondary, newDomain.UseSamePrivateKeyForSecondary);
            AddChange("SecondaryKeySlot", oldDomain.SecondaryKeySlot, newDomain.SecondaryKeySlot);
            AddChange("KeyType", oldDomain.KeyType, newDomain.KeyType);
            AddChange("KeySlot", oldDomain.KeySlot, newDomain.KeySlot);

            return changes;

            // Compares ToString text, so null matches only null and bools appear as "True" or
            // "False". Example: on an update, DomainNameEnabled going from false to true adds
            // ("DomainNameEnabled", "False", "True"). On a created snapshot, all 18 fields are
            // added with a null old value, whether or not they hold anything.
            void AddChange<T>(string field, T? oldVal, T? newVal)
            {
                var oldStr = oldVal?.ToString();
                var newStr = newVal?.ToString();
                if (snapshot.Created)
                {
                    changes.Add(new AuditFieldChange(field, null, newStr));
                }
                else if (snapshot.Deleted)
                {
                    changes.Add(new AuditFieldChange(field, oldStr, null));
                }
                else if (oldStr != newStr)
                {
                    changes.Add(new AuditFieldChange(field, oldStr, newStr));
                }
            }
        }
    }
}
