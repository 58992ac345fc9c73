/*
 * A call placed for a lead, identified by CallSid; status updates find the row by that sid.
 */
namespace HIS.DBConnect.Entities.VoiceAIAgent
{
    public class LeadVoiceAiAgent
    {
        public Guid Id { get; set; }
        public Guid LeadId { get; set; }
        public string CallSid { get; set; }
        public string Status { get; set; }
        public string Response { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime? ModifiedOn { get; set; }
    }
}
