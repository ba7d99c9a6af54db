/*
 * One contact value of a RecruitEmployee, typed by ContactTypeCode. IsDefault flags a default
 * value, and the class itself does not limit how many rows set it.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitEmployeeContact
    {
        [Key]
        public int RecruitEmployeeContactCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public int ContactTypeCode { get; set; }
        public string ContactValue { get; set; }
        public bool IsDefault { get; set; }
        public ContactType ContactTypeNavigation { get; set; }
    }
}
