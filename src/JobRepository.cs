/*
 * Keeps the state of a blob sync job in the database: the time of its last run and a log of the
 * files it has handled. A caller can read the last run time, check a file name against the log,
 * record new file logs and then store the new run time. Each write method saves its changes at
 * once.
 */
using HIS.Contract.Manager.Cloud;
using HIS.DBConnect;
using HIS.DBConnect.Entities.ExternalDataModule;
using Microsoft.EntityFrameworkCore;


namespace HIS.Cloud.Repo.Repository
{
    public class JobRepository: IJobRepository
    {
        private readonly HISDBConnect _context;

        public JobRepository(HISDBConnect context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns the greatest LastRunTime over all sync state rows, not the value from any one
        /// row.
        /// </summary>
        public async Task<DateTime?> GetLastRunTimeAsync()
        {
            return await _context.BlobSyncState
                .OrderByDescending(x => x.LastRunTime)
                .Select(x => x.LastRunTime)
                .FirstOrDefaultAsync();
        }

        public async Task UpdateLastRunTimeAsync(DateTime runTime)
        {
            var state = await _context.BlobSyncState
                .OrderByDescending(x => x.CreatedOn)
                .FirstOrDefaultAsync();

            // If there is no row yet, one is created. Otherwise the most recently created row is
            // updated in place.
            if (state == null)
            {
                await _context.BlobSyncState.AddAsync(new BlobSyncState
                {
                    Id = Guid.NewGuid(),
                    LastRunTime = runTime,
                    CreatedOn = DateTime.UtcNow
                });
            }
            else
            {
                state.LastRunTime = runTime;
                state.UpdatedOn = DateTime.UtcNow;
            }

            await _context.SaveChangesAsync();
        }

        public async Task InsertFileLogsAsync(IEnumerable<BlobFileLogs> logs)
        {
            foreach (var log in logs)
            {
                // Each log's Id and CreatedOn are set here, replacing whatever the caller put on
                // it.
                log.Id = Guid.NewGuid();
                log.CreatedOn = DateTime.UtcNow;
            }

            await _context.BlobFileLogs.AddRangeAsync(logs);
            await _context.SaveChangesAsync();
        }

        public async Task<bool> IsFileAlreadyProcessedAsync(string fileName)
        {
            return await _context.BlobFileLogs.AnyAsync(x => x.FileName == fileName);
        }
    }
}
