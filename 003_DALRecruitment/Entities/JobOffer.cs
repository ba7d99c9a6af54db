/*
 * Offer to one ForeignerUser for one recruit job, with an optional serial number, a nullable offer
 * status byte, and an email subject and content with a SendEmail flag.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class JobOffer
    {
        [Key]
        public int JobOfferCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public int? SerialNumber { get; set; }
        public byte? OfferStatus { get; set; }
        public bool SendEmail { get; set; }
        public string EmailSubject { get; set; }
        public string EmailContent { get; set; }
        /// <summary>
        /// Starts empty. Each JobOfferDetail holds one parameter value of this offer.
        /// </summary>
        public ICollection<JobOfferDetail> JobOfferDetails { get; set; } = new HashSet<JobOfferDetail>();
    }
}
