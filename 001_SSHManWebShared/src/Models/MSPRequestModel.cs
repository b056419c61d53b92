using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

/// <summary>
/// Envelope shared by SSHManWeb and EZCAService for every MSP-initiated ModernAuth
/// request. T carries the resource-shaped payload (same objects the parallel
/// Operator.SaveCertificatesPolicy, Operator.SaveWifiPolicy,
/// Manage.SaveNetworkProfile and Operator.IssueCertificate APIs accept) while the
/// target subscription tells the EZCA API whose Dataverse and VALNENEX vault to use.
/// </summary>
public class MSPRequestModel<T> {
    /// <summary>
    /// Target and Payload stay null or default until the JSON binds them.
    /// </summary>
    [JsonConstructor]
    public MSPRequestModel() { }
    /// <summary>
    /// The target selects whose data the payload is applied to, so build it from the selected
    /// customer rather than reuse one across customers.
    /// </summary>
    public MSPRequestModel(MSPManagedSubscription target, T payload) {
        Target = target;
        Payload = payload;
    }

    [JsonPropertyName("Target")]
    public MSPManagedSubscription Target { get; set; }

    [JsonPropertyName("Payload")]
    public T Payload { get; set; }
}
