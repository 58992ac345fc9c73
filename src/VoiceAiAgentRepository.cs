/*
 * Feeds a voice AI calling step with leads and tracks the calls made for them. Pending leads are
 * those created since the stored sync time. Each placed call is stored with its call sid, and rows
 * not yet COMPLETED are later picked up for status checks and updated by sid. UpdateSyncTimeAsync
 * then moves the sync time forward to the moment GetPendingLeadsAsync last ran on this same
 * instance, so the two must be called in that order on one object.
 */
using HIS.Contract.Repository.Cloud;
using HIS.DBConnect;
using HIS.DBConnect.Entities.CRMModule;
using HIS.DBConnect.Entities.VoiceAIAgent;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace HIS.Cloud.Repo.Repository
{
    public class VoiceAiAgentRepository : IVoiceAiAgentRepository
    {
        private readonly HISDBConnect _context;
        /// <summary>
        /// Set by GetPendingLeadsAsync and read by UpdateSyncTimeAsync. It stays null until the
        /// first query on this instance.
        /// </summary>
        private DateTime? _pendingQueriedOn;

        public VoiceAiAgentRepository(HISDBConnect context)
        {
            _context = context;
        }
        public async Task<List<Lead>> GetPendingLeadsAsync()
        {
            // Stamped before the query runs, so a lead created during the query falls after the
            // stamp and is picked up next time.
            _pendingQueriedOn = DateTime.UtcNow;
            var syncState = await _context.VoiceAiSyncState.FirstOrDefaultAsync();

            var query = _context.CrmLeads
                .Where(x => x.IsActive && !x.IsDelete &&
                            !string.IsNullOrWhiteSpace(x.FirstName) &&
                            !string.IsNullOrWhiteSpace(x.Phone));

            // With no sync state row yet, every active lead with a name and phone is returned.
            if (syncState != null)
                query = query.Where(x => x.CreatedOn > syncState.LastRunTime);

            return await query.ToListAsync();
        }

        public async Task AddLeadVoiceAiAgentAsync(Guid leadId, string callSid, string status, string response)
        {
            var record = new LeadVoiceAiAgent
            {
                Id = Guid.NewGuid(),
                LeadId = leadId,
                CallSid = callSid,
                Status = status,         
                Response = response,
                CreatedOn = DateTime.UtcNow
            };

            _context.LeadVoiceAiAgent.Add(record);
            await _context.SaveChangesAsync();
        }

        public async Task<List<LeadVoiceAiAgent>> GetLeadsForStatusCheckAsync()
        {
            // Any status other than exactly COMPLETED counts. Rows without a call sid are skipped
            // because they cannot be looked up by sid.
            return await _context.LeadVoiceAiAgent
        .Where(x => x.Status != "COMPLETED" && !string.IsNullOrEmpty(x.CallSid))
        .ToListAsync();
        }

        public async Task UpdateCallStatusBySidAsync(string callSid, string status, string response)
        {
            var leadVoice = await _context.LeadVoiceAiAgent
            .FirstOrDefaultAsync(x => x.CallSid == callSid);

            // An unknown sid is ignored without error.
            if (leadVoice == null)
                return;

            leadVoice.Status = status;
            leadVoice.Response = response;
            leadVoice.ModifiedOn = DateTime.UtcNow;

            _context.LeadVoiceAiAgent.Update(leadVoice);
            await _context.SaveChangesAsync();
        }

        /// <summary>
        /// Stamps the time the pending leads were last queried (the current time if they were not),
        /// so leads created during a run are returned next time.
        /// </summary>
        public async Task UpdateSyncTimeAsync()
        {
            var state = await _context.VoiceAiSyncState.FirstOrDefaultAsync();

            if (state == null)
            {
                state = new HIS.DBConnect.Entities.ExternalDataModule.VoiceAiSyncState
                {
                    Id = Guid.NewGuid(),
                    LastRunTime = _pendingQueriedOn ?? DateTime.UtcNow
                };

                await _context.VoiceAiSyncState.AddAsync(state);
            }
            else
            {
                state.LastRunTime = _pendingQueriedOn ?? DateTime.UtcNow;
            }

            await _context.SaveChangesAsync();
        }
    }
}
