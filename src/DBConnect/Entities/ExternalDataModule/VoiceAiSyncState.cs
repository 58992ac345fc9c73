/*
 * Holds the last run time of the voice call sync.
 */
namespace HIS.DBConnect.Entities.ExternalDataModule
{
    public class VoiceAiSyncState
    {
        public Guid Id { get; set; }
        public DateTime LastRunTime { get; set; }
    }
}
