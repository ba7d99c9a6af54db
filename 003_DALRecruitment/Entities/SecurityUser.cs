/*
 * A security user account with names, an email and an optional EmployeeCode, belonging to one
 * group through SecurityGroupCode. It also carries the IsActive, RecieveEmailNotifications and
 * RecruitResponsibleInterview flags.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class SecurityUser
    {
        [Key]
        public int SecurityUserCode { get; set; }
        public string UserName { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Email { get; set; }
        public int? EmployeeCode { get; set; }
        public int SecurityGroupCode { get; set; }
        public int? UserTypeCode { get; set; }
        public bool IsActive { get; set; }
        public bool RecieveEmailNotifications { get; set; }
        public bool RecruitResponsibleInterview { get; set; }
    }
}
