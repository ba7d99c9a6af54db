/*
 * Applicant account keyed by ForeignerUserCode, with English and Arabic names, email, phone, a
 * PersonalPhoto string, a Password string and a terms-acceptance flag.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class ForeignerUser
    {
        [Key]
        public int ForeignerUserCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string PersonalPhoto { get; set; }
        public string Password { get; set; }
        public bool ApproveTermsAndConditions { get; set; }
        /// <summary>
        /// Initialised to an empty HashSet, so a new user never starts with a null profile
        /// collection. Each RecruitEmployee points back through ForeignerUserCode.
        /// </summary>
        public ICollection<RecruitEmployee> RecruitEmployees { get; set; } = new HashSet<RecruitEmployee>();
    }
}
