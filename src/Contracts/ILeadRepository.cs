/*
 * Contract for finding which phones already exist, bulk-inserting leads, and looking up status and
 * source Ids.
 */
using HIS.DBConnect.Entities.CRMModule;

namespace HIS.Contract.Repository.Cloud
{
    public interface ILeadRepository
    {
        Task<List<string>> GetExistingMobilesAsync(List<string> mobiles);
        Task InsertLeadsAsync(List<Lead> leads);
        Task<Guid?> GetLeadStatusIdAsync();
        Task<Guid?> GetLeadSourceIdSocialMediaAsync();
    }
}
