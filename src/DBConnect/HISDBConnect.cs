/*
 * Entity Framework Core context with one table per entity: the blob job's sync state and file log,
 * the voice sync state, CRM leads with their status and source lookups, and per-lead call records.
 */
using HIS.DBConnect.Entities.CRMModule;
using HIS.DBConnect.Entities.ExternalDataModule;
using HIS.DBConnect.Entities.VoiceAIAgent;
using Microsoft.EntityFrameworkCore;

namespace HIS.DBConnect
{
    public class HISDBConnect : DbContext
    {
        /// <summary>
        /// Takes prebuilt options, so the caller picks the provider and connection.
        /// </summary>
        public HISDBConnect(DbContextOptions<HISDBConnect> options) : base(options)
        {
        }

        public DbSet<BlobSyncState> BlobSyncState { get; set; }
        public DbSet<BlobFileLogs> BlobFileLogs { get; set; }
        public DbSet<VoiceAiSyncState> VoiceAiSyncState { get; set; }
        public DbSet<Lead> CrmLeads { get; set; }
        public DbSet<LeadStatus> CrmLeadStatuses { get; set; }
        public DbSet<LeadSource> CrmLeadSources { get; set; }
        public DbSet<LeadVoiceAiAgent> LeadVoiceAiAgent { get; set; }
    }
}
