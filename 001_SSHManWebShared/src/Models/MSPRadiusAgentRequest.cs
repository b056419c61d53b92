using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Payload POSTed to EZCAService GenerateSelfServiceRadiusAgentKit from the SSHMan MSP
/// RADIUS Agent Provisioning wizard. Must stay in lockstep with the
/// SelfServiceRadiusAgentKitRequest class in EZCAService for JSON binding to succeed.
/// </summary>
public class MSPRadiusAgentRequest {
    /// <summary>
    /// The issuing CA id inside the vendor's offboarded subscription that the agent
    /// certificate will be drawn from.
    /// </summary>
    [JsonPropertyName("CaID")]
    public string CaID { get; set; } = string.Empty;

    /// <summary>
    /// The intermediate issuing CA certificate template that drives NetMan's agent
    /// certificate issuance.
    /// </summary>
    [JsonPropertyName("TemplateID")]
    public string TemplateID { get; set; } = string.Empty;

    /// <summary>
    /// Self-service profile enabling NetMan certificate authentication, self-service RADIUS
    /// connection authentication and self-service WiFi certificate enrollment.
    /// </summary>
    [JsonPropertyName("SelfServiceProfileID")]
    public string SelfServiceProfileID { get; set; } = string.Empty;

    /// <summary>
    /// Auth server profile used by the NetMan agent.
    /// </summary>
    [JsonPropertyName("AgentProfileID")]
    public string AgentProfileID { get; set; } = string.Empty;

    /// <summary>
    /// No default beyond empty; the kit request carries whatever name the wizard supplied.
    /// </summary>
    [JsonPropertyName("AgentName")]
    public string AgentName { get; set; } = string.Empty;

    [JsonPropertyName("CSR")]
    public string CSR { get; set; } = string.Empty;

    /// <summary>
    /// Caller IP, propagated onto the agent issue submission so
    /// AuthServerIssueSubmission.IPOrigin always reflects the human who asked for
    /// the kit and never the SSHManWeb server address.
    /// </summary>
    [JsonPropertyName("RequesterIP")]
    public string RequesterIP { get; set; } = string.Empty;

    /// <summary>
    /// Used for binding; every string starts empty.
    /// </summary>
    [JsonConstructor]
    public MSPRadiusAgentRequest() { }

    /// <summary>
    /// Parameter order mirrors the property order; all seven are strings except none, so an
    /// argument swap is not caught at compile time.
    /// </summary>
    public MSPRadiusAgentRequest(string caID, string templateID, string selfServiceProfileID, string agentProfileID, string agentName, string csr, string requesterIP) {
        CaID = caID;
        TemplateID = templateID;
        SelfServiceProfileID = selfServiceProfileID;
        AgentProfileID = agentProfileID;
        AgentName = agentName;
        CSR = csr;
        RequesterIP = requesterIP;
    }
}
