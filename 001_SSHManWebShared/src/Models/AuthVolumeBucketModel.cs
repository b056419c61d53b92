/*
 * Holds the accepted and rejected counts for one time bin, set either by a serializer or by the
 * three-value constructor.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models
{
    /// <summary>One time-bucket of authentication attempts, split accepted/rejected.</summary>
    public class AuthVolumeBucketModel
    {
        public AuthVolumeBucketModel()
        {
        }

        public AuthVolumeBucketModel(DateTimeOffset timeBin, long accepts, long rejects)
        {
            TimeBin = timeBin;
            Accepts = accepts;
            Rejects = rejects;
        }

        [JsonPropertyName("TimeBin")]
        public DateTimeOffset TimeBin { get; set; }

        [JsonPropertyName("Accepts")]
        public long Accepts { get; set; }

        [JsonPropertyName("Rejects")]
        public long Rejects { get; set; }

        /// <summary>
        /// Recomputed on every read as Accepts plus Rejects, so 7 and 3 give 10; JsonIgnore keeps
        /// it out of the JSON, since it comes from the two stored counts.
        /// </summary>
        [JsonIgnore]
        public long Total => Accepts + Rejects;
    }
}
