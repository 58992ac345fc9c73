/*
 * Checks the lead repository on a fresh in-memory database: inserted leads are stored and reported
 * back by phone. The status and source lookups skip inactive or deleted rows and return null when
 * nothing qualifies.
 */
using HIS.Cloud.Repo.Repository;
using HIS.DBConnect.Entities.CRMModule;
using Xunit;

namespace HIS.Cloud.Repo.Tests
{
    public class LeadRepositoryTests
    {
        [Fact]
        public async Task InsertedLeadsAreTheExistingMobiles()
        {
            var context = TestDatabase.Create();
            var repository = new LeadRepository(context);

            await repository.InsertLeadsAsync(new List<Lead>
            {
                new Lead { FirstName = "Ann", Phone = "111" },
                new Lead { FirstName = "Bob", Phone = "222" }
            });

            Assert.Equal(2, context.CrmLeads.Count());
            // Only 222 of the two queried phones was inserted, so only it comes back; 333 is left
            // out rather than returned as null.
            Assert.Equal(new[] { "222" }, await repository.GetExistingMobilesAsync(new List<string> { "222", "333" }));
        }

        [Fact]
        public async Task LookupsFindOnlyActiveNotDeletedMatches()
        {
            var context = TestDatabase.Create();
            var repository = new LeadRepository(context);
            // Both statuses are named New, but one is inactive and the other deleted, so the
            // status lookup must return null; the only source is inactive too.
            context.CrmLeadStatuses.AddRange(
                new LeadStatus { Id = Guid.NewGuid(), StatusName = "New", IsActive = false },
                new LeadStatus { Id = Guid.NewGuid(), StatusName = "New", IsActive = true, IsDelete = true });
            context.CrmLeadSources.Add(new LeadSource { Id = Guid.NewGuid(), SourceName = "Social Media", IsActive = false });
            await context.SaveChangesAsync();

            Assert.Null(await repository.GetLeadStatusIdAsync());
            Assert.Null(await repository.GetLeadSourceIdSocialMediaAsync());

            // An active, non-deleted status named New lead is what the lookup must now find, while
            // the disqualified rows stay in place.
            var status = new LeadStatus { Id = Guid.NewGuid(), StatusName = "New lead", IsActive = true };
            var source = new LeadSource { Id = Guid.NewGuid(), SourceName = "Social Media", IsActive = true };
            context.AddRange(status, source);
            await context.SaveChangesAsync();

            Assert.Equal(status.Id, await repository.GetLeadStatusIdAsync());
            Assert.Equal(source.Id, await repository.GetLeadSourceIdSocialMediaAsync());
        }
    }
}
