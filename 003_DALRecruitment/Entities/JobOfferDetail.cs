/*
 * One value of an offer. JobOfferParameterCode names the parameter, and ParameterValue holds the
 * value as a string.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class JobOfferDetail
    {
        [Key]
        public int JobOfferDetailCode { get; set; }
        public int JobOfferCode { get; set; }
        public int JobOfferParameterCode { get; set; }
        public string ParameterValue { get; set; }
    }
}
