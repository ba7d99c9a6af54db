/*
 * Lookup of contact kinds with English and Arabic names, referenced by
 * RecruitEmployeeContact.ContactTypeCode.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class ContactType
    {
        [Key]
        public int ContactTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
