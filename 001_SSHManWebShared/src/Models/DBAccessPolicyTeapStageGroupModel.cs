/*
 * Records one group assigned to a TEAP stage of an access policy, along with that policy's
 * subscription, policy, tenant and access-policy IDs. One constructor copies the IDs from a stored
 * policy and adds the stage and group. The other clones an existing row under a different
 * subscription, keeping its stage and group.
 */
using System;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
	public class DBAccessPolicyTeapStageGroupModel
	{
		[JsonPropertyName("SubscriptionID")]
		public string SubscriptionID { get; set; } = string.Empty;
		[JsonPropertyName("PolicyID")]
		public string PolicyID { get; set; } = string.Empty;
		[JsonPropertyName("TenantID")]
		public string TenantID { get; set; } = string.Empty;
		[JsonPropertyName("AccessPolicyID")]
		public string AccessPolicyID { get; set; } = string.Empty;
		[JsonPropertyName("GroupID")]
		public string GroupID { get; set; } = string.Empty;

		public DBAccessPolicyTeapStageGroupModel()
		{
		}

		public DBAccessPolicyTeapStageGroupModel(DBAccessPolicyModel accessPolicy, TeapStage stage, string groupID)
		{
			ArgumentNullException.ThrowIfNull(accessPolicy);
			// Whitespace-only group IDs are rejected along with null and empty ones, so this path
			// never stores a blank GroupID. The parameterless constructor makes no such check.
			ArgumentException.ThrowIfNullOrWhiteSpace(groupID);

			SubscriptionID = accessPolicy.SubscriptionID;
			PolicyID = accessPolicy.PolicyID;
			TenantID = accessPolicy.TenantID;
			AccessPolicyID = accessPolicy.AccessPolicyID;
			Stage = stage;
			GroupID = groupID;
		}

		public DBAccessPolicyTeapStageGroupModel(DBAccessPolicyTeapStageGroupModel existing, string subscriptionID)
		{
			ArgumentNullException.ThrowIfNull(existing);
			// The new subscription ID gets the same non-blank check. All other values come
			// unchanged from existing.
			ArgumentException.ThrowIfNullOrWhiteSpace(subscriptionID);

			SubscriptionID = subscriptionID;
			PolicyID = existing.PolicyID;
			TenantID = existing.TenantID;
			AccessPolicyID = existing.AccessPolicyID;
			Stage = existing.Stage;
			GroupID = existing.GroupID;
		}

		/// <summary>
		/// Stage has no initializer, so after the parameterless constructor it holds
		/// default(TeapStage) until assigned.
		/// </summary>
		[JsonPropertyName("Stage")]
		public TeapStage Stage { get; set; }
	}
}
