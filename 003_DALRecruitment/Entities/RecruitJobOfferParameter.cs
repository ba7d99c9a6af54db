/*
 * Ties a recruit job to one job offer parameter by code, with JobOfferParameterNavigation holding
 * the referenced JobOfferParameter.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitJobOfferParameter
    {
        [Key]
        public int RecruitJobOfferParameterCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int JobOfferParameterCode { get; set; }
        public JobOfferParameter JobOfferParameterNavigation { get; set; }
    }
}
