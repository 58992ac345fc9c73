/*
 * Holds the job's last run time; the tests expect one row, updated in place.
 */
namespace HIS.DBConnect.Entities.ExternalDataModule
{
    public class BlobSyncState
    {
        public Guid Id { get; set; }
        public DateTime? LastRunTime { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime? UpdatedOn { get; set; }
    }
}
