/*
 * Returns local users together with whether local user authentication is enabled. Users starts
 * empty, and the constructor stores the given list by reference.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    public class ShieldLocalUsersModel
    {
        [JsonPropertyName("LocalUserAuthenticationEnabled")]
        public bool LocalUserAuthenticationEnabled { get; set; } = false;
        [JsonPropertyName("Users")]
        public List<ShieldLocalUserModel> Users { get; set; } = new();
        [JsonConstructor]
        public ShieldLocalUsersModel() { }
        public ShieldLocalUsersModel(bool localUserAuthenticationEnabled, List<ShieldLocalUserModel> users)
        {
            LocalUserAuthenticationEnabled = localUserAuthenticationEnabled;
            Users = users;
        }
    }
}
