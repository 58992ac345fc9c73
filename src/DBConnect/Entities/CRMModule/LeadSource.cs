/*
 * Lead source lookup row; the tests expect name lookups to skip inactive rows.
 */
namespace HIS.DBConnect.Entities.CRMModule
{
    public class LeadSource
    {
        public Guid Id { get; set; }
        public string SourceName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDelete { get; set; }
    }
}
