/*
 * Endorsement text in English and Arabic keyed by EndorsementCode. The creator and modifier codes
 * and dates are nullable, so rows may lack these stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecEndorsement
    {
        [Key]
        public int EndorsementCode { get; set; }
        public string Endorsement { get; set; }
        public string Arabic_Endorsement { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}
