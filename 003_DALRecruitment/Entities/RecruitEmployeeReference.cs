/*
 * Reference person for a RecruitEmployee, linked by RecruitEmployeeCode, with a name, phone, job
 * description and email, all stored as strings.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitEmployeeReference
    {
        [Key]
        public int RecruitEmployeeReferenceCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public string ReferenceName { get; set; }
        public string PhoneNumber { get; set; }
        public string JobDescription { get; set; }
        public string Email { get; set; }
    }
}
