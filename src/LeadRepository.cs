/*
 * Reads and writes CRM leads. It finds which of a set of phone numbers already belong to leads,
 * adds new leads in a single save, and looks up the lead status and lead source ids to give them.
 */
using HIS.Contract.Repository.Cloud;
using HIS.DBConnect;
using Microsoft.EntityFrameworkCore;

namespace HIS.Cloud.Repo.Repository
{
    public class LeadRepository: ILeadRepository
    {
        private readonly HISDBConnect _context;

        public LeadRepository(HISDBConnect context)
        {
            _context = context;
        }

        public async Task<List<string>> GetExistingMobilesAsync(List<string> mobiles)
        {
            // Returns only the phones that match, so a caller can drop those before inserting. A
            // phone held by two leads appears twice.
            return await _context.CrmLeads
                .Where(x => x.Phone != null && mobiles.Contains(x.Phone))
                .Select(x => x.Phone).ToListAsync();
        }

        public async Task InsertLeadsAsync(List<HIS.DBConnect.Entities.CRMModule.Lead> leads)
        {
            await _context.CrmLeads.AddRangeAsync(leads);
            await _context.SaveChangesAsync();
        }

        public async Task<Guid?> GetLeadStatusIdAsync()
        {
            // The cast to Guid? makes the result null when nothing matches, instead of an empty
            // Guid.
            return await _context.CrmLeadStatuses
                .Where(x => x.StatusName.Contains("New") && x.IsActive == true && x.IsDelete == false)
                .Select(x => (Guid?)x.Id).FirstOrDefaultAsync();
        }

        public async Task<Guid?> GetLeadSourceIdSocialMediaAsync()
        {
            return await _context.CrmLeadSources
                .Where(x => x.SourceName.Contains("Social Media") && x.IsActive == true && x.IsDelete == false)
                .Select(x => (Guid?)x.Id).FirstOrDefaultAsync();
        }
    }
}
