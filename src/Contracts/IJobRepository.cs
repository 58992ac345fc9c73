/*
 * Contract for a job's stored last run time and the log of file names it has processed.
 */
using HIS.DBConnect.Entities.ExternalDataModule;

namespace HIS.Contract.Manager.Cloud
{
    public interface IJobRepository
    {
        Task<DateTime?> GetLastRunTimeAsync();
        Task UpdateLastRunTimeAsync(DateTime runTime);
        Task InsertFileLogsAsync(IEnumerable<BlobFileLogs> logs);
        Task<bool> IsFileAlreadyProcessedAsync(string fileName);
    }
}
