namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// SIEM event IDs of the events that are not tagged with a literal ID; the values follow the
    /// literal ones (1 to 18) so that no two events share an ID.
    /// </summary>
    public enum SIEMTypeEnum
    {
        CyretroSecurityTokensRegistered = 19,
        CyretroSecurityTokenAttestationReplay = 20
    }
}
