/*
 * One logged file name, checked to detect already processed files.
 */
namespace HIS.DBConnect.Entities.ExternalDataModule
{
    public class BlobFileLogs
    {
        public Guid Id { get; set; }
        public string FileName { get; set; }
        public DateTime CreatedOn { get; set; }
    }
}
