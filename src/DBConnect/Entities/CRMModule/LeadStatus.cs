/*
 * Lead status lookup row; the tests expect lookups to skip inactive or deleted rows.
 */
namespace HIS.DBConnect.Entities.CRMModule
{
    public class LeadStatus
    {
        public Guid Id { get; set; }
        public string StatusName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDelete { get; set; }
    }
}
