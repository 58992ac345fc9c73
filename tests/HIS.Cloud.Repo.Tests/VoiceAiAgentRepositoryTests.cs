/*
 * Checks the voice call repository on a fresh in-memory database: which leads count as pending
 * before and after a sync, and which call records stay listed for a status check.
 */
using HIS.Cloud.Repo.Repository;
using HIS.DBConnect.Entities.CRMModule;
using Xunit;

namespace HIS.Cloud.Repo.Tests
{
    public class VoiceAiAgentRepositoryTests
    {
        [Fact]
        public async Task PendingLeadsAreValidActiveLeadsCreatedAfterTheLastSync()
        {
            var context = TestDatabase.Create();
            var leads = new LeadRepository(context);
            var repository = new VoiceAiAgentRepository(context);
            var now = DateTime.UtcNow;
            // All five leads share one timestamp, but each of the last four breaks one rule: blank
            // name, empty phone, inactive, or deleted.
            await leads.InsertLeadsAsync(new List<Lead>
            {
                new Lead { FirstName = "Ann", Phone = "111", IsActive = true, CreatedOn = now },
                new Lead { FirstName = " ", Phone = "222", IsActive = true, CreatedOn = now },
                new Lead { FirstName = "Cy", Phone = "", IsActive = true, CreatedOn = now },
                new Lead { FirstName = "Di", Phone = "444", IsActive = false, CreatedOn = now },
                new Lead { FirstName = "Ed", Phone = "555", IsActive = true, IsDelete = true, CreatedOn = now }
            });

            // With no sync stamped yet only Ann qualifies; a whitespace-only first name counts as
            // blank.
            Assert.Equal(new[] { "Ann" }, (await repository.GetPendingLeadsAsync()).Select(x => x.FirstName));
            await leads.InsertLeadsAsync(new List<Lead>
            {
                new Lead { FirstName = "Gus", Phone = "777", IsActive = true, CreatedOn = DateTime.UtcNow }
            });

            await repository.UpdateSyncTimeAsync();
            // Flo is created a second ahead of now, after the sync just stamped.
            await leads.InsertLeadsAsync(new List<Lead>
            {
                new Lead { FirstName = "Flo", Phone = "666", IsActive = true, CreatedOn = DateTime.UtcNow.AddSeconds(1) }
            });

            // Ann is no longer pending, while Gus (added before the sync) and Flo are; Order
            // removes any dependence on row order.
            Assert.Equal(new[] { "Flo", "Gus" }, (await repository.GetPendingLeadsAsync()).Select(x => x.FirstName).Order());
        }

        [Fact]
        public async Task CallsAreCheckedUntilCompletedBySid()
        {
            var repository = new VoiceAiAgentRepository(TestDatabase.Create());
            await repository.AddLeadVoiceAiAgentAsync(Guid.NewGuid(), "CA1", "QUEUED", "");
            // The call with an empty sid is never listed for a status check.
            await repository.AddLeadVoiceAiAgentAsync(Guid.NewGuid(), "", "QUEUED", "");

            // Updating an unknown sid neither throws nor changes anything, so CA1 stays listed as
            // QUEUED.
            await repository.UpdateCallStatusBySidAsync("CA9", "COMPLETED", "done");
            var call = Assert.Single(await repository.GetLeadsForStatusCheckAsync());
            Assert.Equal(("CA1", "QUEUED"), (call.CallSid, call.Status));

            // Once CA1 is COMPLETED, no call is left to check.
            await repository.UpdateCallStatusBySidAsync("CA1", "COMPLETED", "done");
            Assert.Empty(await repository.GetLeadsForStatusCheckAsync());
        }
    }
}
