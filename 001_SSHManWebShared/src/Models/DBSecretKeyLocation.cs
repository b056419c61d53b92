/*
 * Holds a secret key location string as the key, along with a migration status number.
 */
namespace SSHManWeb.Shared.Models
{
    public class DBSecretKeyLocation
    {

        /// <summary>
        /// Starts with an empty location rather than null, and MigrationStatus keeps its default of
        /// 0.
        /// </summary>
        public DBSecretKeyLocation() => SecretKeyLocation = string.Empty;
        public DBSecretKeyLocation(string secretKeyLocation)
        {
            this.SecretKeyLocation = secretKeyLocation;
            this.MigrationStatus = 0;
        }

        /// <summary>
        /// The key value is limited to 400 characters.
        /// </summary>
        [Key]
        [StringLength(400)]
        [JsonPropertyName("SecretKeyLocation")]
        public string SecretKeyLocation { get; set; }

        [JsonPropertyName("MigrationStatus")]
        public int MigrationStatus { get; set; }
    }
}
