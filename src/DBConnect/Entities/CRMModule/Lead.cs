/*
 * CRM lead row; Phone is compared for duplicates, and name, phone, IsActive and IsDelete decide
 * whether it is pending.
 */
namespace HIS.DBConnect.Entities.CRMModule
{
    public class Lead
    {
        public Guid Id { get; set; }
        public string FirstName { get; set; }
        public string Phone { get; set; }
        public bool IsActive { get; set; }
        public bool IsDelete { get; set; }
        public DateTime CreatedOn { get; set; }
    }
}
