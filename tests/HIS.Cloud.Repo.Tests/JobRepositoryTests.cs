/*
 * Checks the job repository on a fresh in-memory database: the last run time starts empty,
 * repeated updates keep one state row, and only logged file names count as processed.
 */
using HIS.Cloud.Repo.Repository;
using HIS.DBConnect.Entities.ExternalDataModule;
using Xunit;

namespace HIS.Cloud.Repo.Tests
{
    public class JobRepositoryTests
    {
        [Fact]
        public async Task LastRunTimeIsNullOnFirstRunThenUpdatedInOneRow()
        {
            var context = TestDatabase.Create();
            var repository = new JobRepository(context);

            Assert.Null(await repository.GetLastRunTimeAsync());

            await repository.UpdateLastRunTimeAsync(new DateTime(2026, 1, 1));
            var later = new DateTime(2026, 2, 1);
            await repository.UpdateLastRunTimeAsync(later);

            // Two updates must leave exactly one row, with UpdatedOn set and the later time read
            // back.
            var state = Assert.Single(context.BlobSyncState);
            Assert.NotNull(state.UpdatedOn);
            Assert.Equal(later, await repository.GetLastRunTimeAsync());
        }

        [Fact]
        public async Task OnlyLoggedFileNamesCountAsProcessed()
        {
            var repository = new JobRepository(TestDatabase.Create());

            await repository.InsertFileLogsAsync(new List<BlobFileLogs>
            {
                new BlobFileLogs { FileName = "a.csv" },
                new BlobFileLogs { FileName = "b.csv" }
            });

            Assert.True(await repository.IsFileAlreadyProcessedAsync("b.csv"));
            // c.csv was never logged, so it must not count as processed.
            Assert.False(await repository.IsFileAlreadyProcessedAsync("c.csv"));
        }
    }
}
