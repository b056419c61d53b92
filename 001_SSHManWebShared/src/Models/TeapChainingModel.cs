using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SSHManWeb.Shared.Services;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// TEAP-chaining settings in the transport shape that crosses the SSHManWeb API boundary.
    /// Controls the inner-method path of a TEAP authentication. The entire object is optional;
    /// when absent, TEAP falls back to inner authentication only. Because JSON property names
    /// match this type's property names, models holding it can also be serialized directly as HTTP responses.
    /// </summary>
    public class TeapChainingModel
    {
        /// <summary>
        /// This constructor is used by the JSON serializer when the WebAPI model is read from the HTTP request.
        /// </summary>
        public TeapChainingModel()
        {
        }

        /// <summary>
        /// Creates a copy of incoming chaining settings before the editor model owns and mutates them.
        /// Nested stage lists and stage settings are copied too, so the editor does not share mutable state with the original model.
        /// </summary>
        /// <param name="existing">Chaining settings supplied by the caller. Must not be null.</param>
        public TeapChainingModel(TeapChainingModel existing)
        {
            // Both stages are deep-copied so editing never changes the source object.
            ArgumentNullException.ThrowIfNull(existing);

            AllowDeviceOnlyAccess = existing.AllowDeviceOnlyAccess;
            MachineStage = new TeapStageModel(existing.MachineStage);
            UserStage = new TeapStageModel(existing.UserStage);
        }

        /// <summary>
        /// True if access may be granted when only the machine stage succeeds.
        /// </summary>
        [JsonPropertyName("AllowDeviceOnlyAccess")]
        public bool AllowDeviceOnlyAccess { get; set; } = true;

        /// <summary>
        /// Settings of the machine stage.
        /// </summary>
        [JsonPropertyName("MachineStage")]
        public TeapStageModel MachineStage { get; set; } = new TeapStageModel();

        /// <summary>
        /// Settings of the user stage.
        /// </summary>
        [JsonPropertyName("UserStage")]
        public TeapStageModel UserStage { get; set; } = new TeapStageModel();

        /// <summary>
        /// Reconstructs the cross-boundary TEAP chaining object from saved EAP access-policy rows.
        /// Each incoming database row is defensively checked so a child row that
        /// belongs to another access policy is ignored rather than accidentally copied into the result.
        /// </summary>
        public static TeapChainingModel ComposeFromStoredRows(
            DBAccessPolicyModel storedAccessPolicy,
            IEnumerable<DBAccessPolicyTeapStageModel> storedStages,
            IEnumerable<DBAccessPolicyTeapStageGroupModel> storedStageGroups)
        {
            ArgumentNullException.ThrowIfNull(storedAccessPolicy);
            ArgumentNullException.ThrowIfNull(storedStages);
            ArgumentNullException.ThrowIfNull(storedStageGroups);

            if (!storedAccessPolicy.IsTeapChained)
            {
                // Non-chained policies return null; callers must keep that null and not build
                // empty stages.
                return null;
            }

            return new TeapChainingModel
            {
                //Row-valued access-policy fields are copied onto this value object so callers can render and edit
                //the same structure that is serialized directly to the browser and HTTP consumers.
                AllowDeviceOnlyAccess = storedAccessPolicy.TeapAllowDeviceOnlyAccess,
                MachineStage = ComposeStage(storedAccessPolicy, TeapStage.Machine, storedStages, storedStageGroups),
                UserStage = ComposeStage(storedAccessPolicy, TeapStage.User, storedStages, storedStageGroups)
            };
        }

        /// <summary>
        /// Composes one stage's settings and ordered group references from the classic access-policy row.
        /// If a stage row is missing, that stage is returned in fail-closed form instead of borrowing the other stage's settings.
        /// </summary>
        private static TeapStageModel ComposeStage(
            DBAccessPolicyModel storedAccessPolicy,
            TeapStage stage,
            IEnumerable<DBAccessPolicyTeapStageModel> storedStages,
            IEnumerable<DBAccessPolicyTeapStageGroupModel> storedStageGroups)
        {
            // Rows of other access policies are ignored even if passed in, so one policy never
            // picks up another's stage.
            DBAccessPolicyTeapStageModel storedStage = storedStages.FirstOrDefault(storedStageRow =>
                IsRowOfAccessPolicy(storedAccessPolicy, storedStageRow.SubscriptionID, storedStageRow.PolicyID, storedStageRow.TenantID, storedStageRow.AccessPolicyID)
                && storedStageRow.Stage == stage);

            // A missing stage row fails closed instead of borrowing the other stage's settings.
            if (storedStage == null)
            {
                return TeapStageModel.CreateFailingClosed();
            }

            List<string> groupIDs = storedStageGroups
                .Where(storedStageGroup =>
                    IsRowOfAccessPolicy(storedAccessPolicy, storedStageGroup.SubscriptionID, storedStageGroup.PolicyID, storedStageGroup.TenantID, storedStageGroup.AccessPolicyID)
                    && storedStageGroup.Stage == stage)
                .Select(storedStageGroup => storedStageGroup.GroupID)
                .Order(StringComparer.OrdinalIgnoreCase)
                .ToList();

            return new TeapStageModel(storedStage, groupIDs);
        }

        /// <summary>
        /// Compares the subscription/policy/tenant/access-policy identity fields that make up the classic EAP
        /// access-policy composite key.
        /// </summary>
        private static bool IsRowOfAccessPolicy(DBAccessPolicyModel storedAccessPolicy, string subscriptionID, string policyID, string tenantID, string accessPolicyID)
        {
            // All four composite-key fields must match ignoring case; matching on fewer could mix
            // policies.
            return string.Equals(storedAccessPolicy.SubscriptionID, subscriptionID, StringComparison.OrdinalIgnoreCase)
                && string.Equals(storedAccessPolicy.PolicyID, policyID, StringComparison.OrdinalIgnoreCase)
                && string.Equals(storedAccessPolicy.TenantID, tenantID, StringComparison.OrdinalIgnoreCase)
                && string.Equals(storedAccessPolicy.AccessPolicyID, accessPolicyID, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Copies nested TEAP chain settings for the editor while preserving a true absence. In particular, a null
        /// top-level chain must remain null; otherwise an ordinary non-chained policy would be mistaken for having
        /// explicit machine and user stages and could later be converted on save.
        /// </summary>
        public static TeapChainingModel CopyOrNull(TeapChainingModel teapChaining)
        {
            // Null stays null, so a non-chained policy is not turned into a chained one on save.
            return teapChaining == null ? null : new TeapChainingModel(teapChaining);
        }
    }
}
