/*
 * Contract for the call workflow: read pending leads, record calls by sid, list calls awaiting a
 * status check, update them by sid, and stamp the sync time.
 */
using HIS.DBConnect.Entities.CRMModule;
using HIS.DBConnect.Entities.VoiceAIAgent;

namespace HIS.Contract.Repository.Cloud
{
    public interface IVoiceAiAgentRepository
    {
        Task<List<Lead>> GetPendingLeadsAsync();
        Task AddLeadVoiceAiAgentAsync(Guid leadId, string callSid, string status, string response);
        Task<List<LeadVoiceAiAgent>> GetLeadsForStatusCheckAsync();
        Task UpdateCallStatusBySidAsync(string callSid, string status, string response);
        Task UpdateSyncTimeAsync();
    }
}
