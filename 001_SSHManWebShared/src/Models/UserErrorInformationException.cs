namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// An error whose message may be shown to the user as it is.
    /// </summary>
    public class UserErrorInformationException : Exception
    {
        public UserErrorInformationException(string message) : base(message) { }
    }
}
