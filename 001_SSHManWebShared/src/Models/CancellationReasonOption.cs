namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// A reason offered when a subscription is cancelled, and the follow-up offer shown for it.
    /// </summary>
    public sealed record CancellationReasonOption(string Reason, string OfferText);
}
