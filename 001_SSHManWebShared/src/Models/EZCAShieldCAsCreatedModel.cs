/*
 * Carries the result of creating a parent and issuing CA pair: each CA's ID and PEM certificate, a
 * CSR and a template ID. It is filled either from explicit values or from a
 * DBShieldNetworkSubParent record, and every property starts as an empty string.
 */
namespace SSHManWeb.Shared.Models
{
	public class EZCAShieldCAsCreatedModel
	{
		#region Properties

		[JsonPropertyName("ParentCAID")]
		public string ParentCAID { get; set; } = string.Empty;

		[JsonPropertyName("ParentPEM")]
		public string ParentPEM { get; set; } = string.Empty;

		[JsonPropertyName("IssuingCAID")]
		public string IssuingCAID { get; set; } = string.Empty;

		[JsonPropertyName("IssuingPEM")]
		public string IssuingPEM { get; set; } = string.Empty;

		[JsonPropertyName("CSR")]
		public string CSR { get; set; } = string.Empty;

		[JsonPropertyName("TemplateID")]
		public string TemplateID { get; set; } = string.Empty;

		#endregion

		#region Constructors

		/// <summary>
		/// The parameterless constructor is the one the JSON serializer uses.
		/// </summary>
		[JsonConstructor]
		public EZCAShieldCAsCreatedModel() { }

		public EZCAShieldCAsCreatedModel(string parentCAID, string parentPEM, string issuingCAID, string issuingPEM, string csr,
			string templateID)
		{
			this.ParentCAID = parentCAID;
			this.ParentPEM = parentPEM;
			this.IssuingCAID = issuingCAID;
			this.IssuingPEM = issuingPEM;
			this.CSR = csr;
			// A null template ID becomes an empty string; the other arguments are stored as given,
			// null included.
			this.TemplateID = templateID ?? string.Empty;
		}

		public EZCAShieldCAsCreatedModel(DBShieldNetworkSubParent dbNetworkSubParent)
		{
			this.ParentCAID = dbNetworkSubParent.ParentCAID;
			this.ParentPEM = dbNetworkSubParent.ParentPEMCertificate;
			this.IssuingCAID = dbNetworkSubParent.IssuingCAID;
			this.IssuingPEM = dbNetworkSubParent.IssuingPEMCertificate;
			// The CSR comes from the record's pending CSR.
			this.CSR = dbNetworkSubParent.PendingCSR;
			this.TemplateID = dbNetworkSubParent.IssuingCATemplate ?? string.Empty;
		}

		#endregion
	}
}
