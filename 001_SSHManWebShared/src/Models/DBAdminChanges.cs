using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Model representing Admin Portal changes for the 'eduroamAdminChanges' or 'sshAdminChanges' Azure Table Storage Table - the PartitionKey is defined at instantiation for the appropriate service to log against. The RowKey is the Azure Table Storage index (RowKey).
    /// </summary>
    public class DBAdminChanges
    {
        /// <summary>
        /// Unique identifier for the change, populated at New Instance creation.
        /// </summary>
        [Key]
        [Required]
        public string ChangeID { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// The responsible administrator(s) who requested the change.
        /// </summary>
        public string Requester { get; set; }

        /// <summary>
        /// Previous values for the changed administrative variables.
        /// </summary>
        public string? OldValues { get; set; }

        /// <summary>
        /// The new values following the changes to administrative variables.
        /// </summary>
        public string NewValues { get; set; }

        /// <summary>
        /// The date of the changes to administrative variables.
        /// </summary>
        public DateTime DateRequested { get; set; } = DateTime.UtcNow;



        /// <summary>
        /// Initialises a new empty instance of the DBAdminChanges model, but ensures the ChangeId is set
        /// </summary>
        public DBAdminChanges()
        {

        }

        /// <summary>
        /// Constructor that initialises the DBAdminChanges model that will be used to record changes.
        /// </summary>
        /// <param name="requester">The approver(s) of the change</param>
        /// <param name="newValues">The new values that constitute the change</param>
        public DBAdminChanges(string requester, string newValues)
        {
            // ChangeID and DateRequested keep their initializer values, so each new instance gets
            // a fresh GUID and the current UTC time.
            Requester = requester;
            NewValues = newValues;
        }

        /// <summary>
        /// Constructor that initialises the DBAdminChanges model that will be used to record changes.
        /// </summary>
        /// <param name="requester">The approver(s) of the change</param>
        /// <param name="newValues">The new values that constitute the change</param>
        /// <param name="oldValues">The old values applicable to the change</param>
        public DBAdminChanges(string requester, string newValues, string oldValues)
        {
            // OldValues is filled only by this overload; the two-argument constructor leaves it
            // null.
            Requester = requester;
            NewValues = newValues;
            OldValues = oldValues;
        }
    }
}
