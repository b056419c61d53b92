/*
 * Builds an audit record for one identity sub-parent change by comparing the row before and after,
 * optionally merged with extra field changes supplied by the caller. The four-argument constructor
 * chains to the five-argument one with no extra changes. That constructor takes the identifiers,
 * runs ComputeChanges under the snapshot kind, appends relatedChanges and serializes the result to
 * Changes. GetLegacySmartCardDefaultsChanges produces such extra changes for the smart card
 * defaults record. Through AddSecretChange, each secret is reduced to a Set, Not set or Replaced
 * label, so secret text never enters the record.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class DBIdentityParentChangedAudit
    {
        /// <summary>
        /// Field names and value labels are public constants, so code that builds or reads Changes
        /// can match entries without repeating the literals.
        /// </summary>
        public const string HasIssuingCertificateField = "HasIssuingCertificate";
        public const string HasPendingCSRField = "HasPendingCSR";
        public const string LegacySmartCardDefaultsField = "LegacySmartCardDefaults";
        /// <summary>
        /// These three labels are the only values AddSecretChange ever writes for a secret.
        /// </summary>
        public const string SecretNotSetValue = "Not set";
        public const string SecretSetValue = "Set";
        public const string SecretReplacedValue = "Replaced";

        [JsonPropertyName("SubscriptionID")]
        public string? SubscriptionID { get; set; }

        [JsonPropertyName("TenantID")]
        public string? TenantID { get; set; }

        [JsonPropertyName("ProfileID")]
        public string? ProfileID { get; set; }

        [JsonPropertyName("ChangedBy")]
        public string? ChangedBy { get; set; }

        [JsonPropertyName("ChangedByFriendlyName")]
        public string? ChangedByFriendlyName { get; set; }

        [JsonPropertyName("Action")]
        public string? Action { get; set; }

        /// <summary>
        /// Not mapped by EF but still written to JSON; every record of this type starts with
        /// EventID 5.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [JsonPropertyName("EventID")]
        public int EventID { get; set; } = 5;

        /// <summary>
        /// Stamped with the UTC time when the object is built; a record read from JSON that carries
        /// ChangedDate takes the stored value instead.
        /// </summary>
        [JsonPropertyName("ChangedDate")]
        public DateTimeOffset ChangedDate { get; set; } = DateTimeOffset.UtcNow;

        [JsonPropertyName("Changes")]
        public string Changes { get; set; } = "[]";


        /// <summary>
        /// False only when Changes is exactly "[]". Related changes count too, so a record with an
        /// unchanged row but a changed PIN still reports true.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [JsonIgnore]
        public bool HasChanges => (Changes != "[]");

        /// <summary>
        /// Parameterless constructor that System.Text.Json uses when reading a stored record.
        /// </summary>
        [JsonConstructor]
        public DBIdentityParentChangedAudit()
        {
        }

        /// <summary>
        /// Passes null for relatedChanges, so only the row comparison is recorded.
        /// </summary>
        public DBIdentityParentChangedAudit(
    DBShieldIdentitySubParent oldSubParent,
    DBShieldIdentitySubParent newSubParent,
    UserInfoFromClaimsModel changedBy,
    string action)
            : this(oldSubParent, newSubParent, changedBy, action, null)
        {
        }

        /// <summary>
        /// Some changes to a Smart Card Configuration can't be observed from the parent row itself - the default PIN/PUK and
        /// Key Management Key live on their own tenant/subscription-keyed record. Pass those extra differences through
        /// <paramref name="relatedChanges"/> (see <see cref="GetLegacySmartCardDefaultsChanges"/>) to fold them into this
        /// same audit record.
        /// </summary>
        public DBIdentityParentChangedAudit(
            DBShieldIdentitySubParent oldSubParent,
            DBShieldIdentitySubParent newSubParent,
            UserInfoFromClaimsModel changedBy,
            string action,
            List<AuditFieldChange>? relatedChanges)
        {
            // The snapshot's Created and Deleted flags decide, inside AddChange, whether every
            // field is logged or only those that differ.
            var snapshot = AuditSnapshotKind.FromRows(oldSubParent, newSubParent);
            // Identifiers come from the old row when it exists, otherwise from the new row.
            var primary = oldSubParent ?? newSubParent!;

            TenantID = primary.TenantID;
            SubscriptionID = primary.SubscriptionID;
            ProfileID = primary.ProfileID;

            // changedBy is dereferenced here, so it must not be null.
            ChangedBy = changedBy.UserGuid;
            ChangedByFriendlyName = changedBy.UserName;
            Action = action;

            // Missing rows become empty instances so field reads need no null checks. Row entries
            // come first and related entries after them, and related entries are appended whatever
            // the snapshot kind is.
            var changes = ComputeChanges(oldSubParent ?? new DBShieldIdentitySubParent(), newSubParent ?? new DBShieldIdentitySubParent(), snapshot);
            if (relatedChanges != null)
            {
                changes.AddRange(relatedChanges);
            }
            Changes = JsonSerializer.Serialize(changes);
        }

        /// <summary>
        /// Field-level diff for one subscription's <see cref="DBShieldLegacySmartCardDefaults"/> - one row per populated
        /// secret that changed (PIN, PUK, Key Management Key), named <c>LegacySmartCardDefaults.<see cref="DBShieldLegacySmartCardDefaults.SmartCardProvider"/></c>. A null <c>oldDefaults</c>/<c>newDefaults</c>
        /// means that row didn't exist at that point in time.
        /// </summary>
        public static List<AuditFieldChange> GetLegacySmartCardDefaultsChanges(DBShieldLegacySmartCardDefaults? oldDefaults, DBShieldLegacySmartCardDefaults? newDefaults)
        {
            // At least one side is required; with both null there is nothing to name the fields
            // after.
            var primary = oldDefaults ?? newDefaults
                ?? throw new ArgumentException("Pass the defaults from before or after the change");

            // Checked only when both sides exist. Two records for different tenants, subscriptions
            // or providers would produce field names from one record describing values from
            // another.
            if (oldDefaults != null && newDefaults != null &&
                (oldDefaults.TenantID != newDefaults.TenantID ||
                 oldDefaults.SubscriptionID != newDefaults.SubscriptionID ||
                 oldDefaults.SmartCardProvider != newDefaults.SmartCardProvider))
            {
                throw new ArgumentException("Both defaults must be the same subscription's defaults for one smart card model");
            }

            // Example: a provider that renders as X gives the names
            // "LegacySmartCardDefaults.X.Pin", ".PUK" and ".AdministratorKey".
            var prefix = $"{LegacySmartCardDefaultsField}.{primary.SmartCardProvider}";
            var changes = new List<AuditFieldChange>();

            // A missing side passes null, which AddSecretChange treats as not set. A newly created
            // defaults row therefore shows each populated secret going from Not set to Set.
            AddSecretChange(changes, $"{prefix}.Pin", oldDefaults?.Pin, newDefaults?.Pin);
            AddSecretChange(changes, $"{prefix}.PUK", oldDefaults?.PUK, newDefaults?.PUK);
            AddSecretChange(changes, $"{prefix}.AdministratorKey", oldDefaults?.AdministratorKey, newDefaults?.AdministratorKey);

            return changes;
        }

        /// <summary>
        /// Records at most one entry per secret and never the secret text. Examples: "1234" to
        /// "5678" gives (Set, Replaced), null to "1234" gives (Not set, Set), and "1234" to ""
        /// gives (Set, Not set).
        /// </summary>
        private static void AddSecretChange(List<AuditFieldChange> changes, string field, string? oldSecret, string? newSecret)
        {
            var hadSecret = !string.IsNullOrEmpty(oldSecret);
            var haveSecret = !string.IsNullOrEmpty(newSecret);

            // Null and empty both count as not set, so a change from null to "" records nothing.
            if (!hadSecret && !haveSecret)
            {
                return;
            }

            // An identical secret on both sides is not a change, even though both are set.
            if (oldSecret == newSecret)
            {
                return;
            }

            var oldLabel = hadSecret ? SecretSetValue : SecretNotSetValue;
            // Replaced only when a value existed before and a different one exists now; otherwise
            // the new label simply says whether a secret is present.
            var newLabel = hadSecret && haveSecret ? SecretReplacedValue : (haveSecret ? SecretSetValue : SecretNotSetValue);

            changes.Add(new AuditFieldChange(field, oldLabel, newLabel));
        }

        /// <summary>
        /// Field-by-field delta between the two row versions. The issuing certificate and the pending CSR are only
        /// recorded as whether they are set (see HasIssuingCertificateField/HasPendingCSRField).
        /// </summary>
        private static List<AuditFieldChange> ComputeChanges(DBShieldIdentitySubParent oldSubParent, DBShieldIdentitySubParent newSubParent, AuditSnapshotKind snapshot)
        {
            // Collects entries for 31 fields in a fixed order, which is the order they appear in
            // Changes.
            var changes = new List<AuditFieldChange>();

            AddChange("EZCAUrl", oldSubParent.EZCAUrl, newSubParent.EZCAUrl);
            AddChange("ParentCAID", oldSubParent.ParentCAID, newSubParent.ParentCAID);
            AddChange("IssuingCAID", oldSubParent.IssuingCAID, newSubParent.IssuingCAID);
            // Only the presence of the certificate and CSR is compared. Swapping one certificate
            // for another leaves both sides "True" and records nothing, and whitespace-only text
            // counts as absent.
            AddChange(HasIssuingCertificateField, !string.IsNullOrWhiteSpace(oldSubParent.IssuingPEMCertificate), !string.IsNullOrWhiteSpace(newSubParent.IssuingPEMCertificate));
            AddChange(HasPendingCSRField, !string.IsNullOrWhiteSpace(oldSubParent.PendingCSR), !string.IsNullOrWhiteSpace(newSubParent.PendingCSR));
            AddChange("CALocation", oldSubParent.CALocation, newSubParent.CALocation);
            AddChange("OnPremInfra", oldSubParent.OnPremInfra, newSubParent.OnPremInfra);
            AddChange("ExistingADCS", oldSubParent.ExistingADCS, newSubParent.ExistingADCS);
            AddChange("ExternalRootCA", oldSubParent.ExternalRootCA, newSubParent.ExternalRootCA);

            AddChange("AvailableSecurityTokenTypes", oldSubParent.AvailableSecurityTokenTypes, newSubParent.AvailableSecurityTokenTypes);
            AddChange("UsingCertificateBasedAuth", oldSubParent.UsingCertificateBasedAuth, newSubParent.UsingCertificateBasedAuth);
            AddChange("AllowUsersToBYOK", oldSubParent.AllowUsersToBYOK, newSubParent.AllowUsersToBYOK);
            AddChange("UsingMacOS", oldSubParent.UsingMacOS, newSubParent.UsingMacOS);
            AddChange("UseSamePrivateKeyForSecondary", oldSubParent.UseSamePrivateKeyForSecondary, newSubParent.UseSamePrivateKeyForSecondary);
            AddChange("KeyMustBeAssignedToUser", oldSubParent.KeyMustBeAssignedToUser, newSubParent.KeyMustBeAssignedToUser);
            AddChange("AssignToAllLicensedUsers", oldSubParent.AssignToAllLicensedUsers, newSubParent.AssignToAllLicensedUsers);

            AddChange("PinPolicy", oldSubParent.PinPolicy, newSubParent.PinPolicy);
            AddChange("TouchPolicy", oldSubParent.TouchPolicy, newSubParent.TouchPolicy);
            AddChange("PinRetries", oldSubParent.PinRetries, newSubParent.PinRetries);
            AddChange("MinPinLength", oldSubParent.MinPinLength, newSubParent.MinPinLength);
            AddChange("UpperCasePin", oldSubParent.UpperCasePin, newSubParent.UpperCasePin);
            AddChange("LowerCasePin", oldSubParent.LowerCasePin, newSubParent.LowerCasePin);
            AddChange("NumbersPin", oldSubParent.NumbersPin, newSubParent.NumbersPin);
            AddChange("SpecialCharactersPin", oldSubParent.SpecialCharactersPin, newSubParent.SpecialCharactersPin);
            AddChange("PUKRecovery", oldSubParent.PUKRecovery, newSubParent.PUKRecovery);
            AddChange("MfaAuthorizeUnblock", oldSubParent.MfaAuthorizeUnblock, newSubParent.MfaAuthorizeUnblock);
            AddChange("IdAuthorizeUnblock", oldSubParent.IdAuthorizeUnblock, newSubParent.IdAuthorizeUnblock);
            AddChange("MaximumNumberOfSecurityTokens", oldSubParent.MaximumNumberOfSecurityTokens, newSubParent.MaximumNumberOfSecurityTokens);
            AddChange("HighAffinity", oldSubParent.HighAffinity, newSubParent.HighAffinity);

            AddChange("FinishedSetup", oldSubParent.FinishedSetup, newSubParent.FinishedSetup);
            AddChange("Deleted", oldSubParent.Deleted, newSubParent.Deleted);

            return changes;

            // Same rule as in the domain audit: on a created or deleted snapshot every field is
            // logged with one side null; otherwise only fields whose ToString text differs.
            // Example: PinRetries 3 to 5 gives ("PinRetries", "3", "5").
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
