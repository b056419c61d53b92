namespace SSHManWeb.Shared.Models
{
    /// <summary>Which direction an audited row moved when the database logged a change.</summary>
    public readonly struct AuditSnapshotKind
    {
        /// <summary>A NULL before-image means the row was created, a NULL after-image means it was deleted.</summary>
        /// <exception cref="ArgumentException">An audit row has no snapshot exactly when its action is the other direction, so a row NULL on both sides is corrupt.</exception>
        public static AuditSnapshotKind FromRows(object? oldRow, object? newRow)
        {
            if (oldRow is null && newRow is null) throw new ArgumentException("An audit row needs the row before or after the change");
            // (null, row) is a create, (row, null) a delete, and (row, row) neither, i.e. an
            // update.
            return new AuditSnapshotKind(oldRow is null, newRow is null);
        }

        public AuditSnapshotKind(bool created, bool deleted)
        {
            // This check keeps both flags from being true together. default(AuditSnapshotKind) has
            // both false.
            if (created && deleted) throw new ArgumentException("An audit row cannot be both a create and a delete");
            Created = created;
            Deleted = deleted;
        }

        public bool Created { get; }
        public bool Deleted { get; }
    }
}
