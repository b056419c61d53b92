using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Request model for retrieving template certificate logs from the CyretroShield API
/// </summary>
public class ShieldTemplateCertificateLogsRequestModel
{
    [JsonConstructor]
    public ShieldTemplateCertificateLogsRequestModel() { }

    public ShieldTemplateCertificateLogsRequestModel(
        string templateType,
        AuditRequestModel auditRequest
    )
    {
        // A null auditRequest here replaces the default instance, unlike deserialization with the
        // field absent, which keeps it.
        TemplateType    = templateType;
        AuditRequest    = auditRequest;
    }

    /// <summary>
    /// Filter by template type (optional)
    /// </summary>
    [JsonPropertyName("TemplateType")]
    public string TemplateType { get; set; } = string.Empty;

    /// <summary>
    /// Audit request containing pagination and filter parameters
    /// </summary>
    [JsonPropertyName("AuditRequest")]
    public AuditRequestModel AuditRequest { get; set; } = new AuditRequestModel();
}
