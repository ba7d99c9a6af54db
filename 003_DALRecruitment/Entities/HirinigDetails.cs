/*
 * Hiring outcome for one application, linked by ApplyForJobCode. It holds HireResult, a nullable
 * RejectHiringCode that pairs with ReasonsRejectHiring, a date with its Hijri string, and a note.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class HirinigDetails
    {
        [Key]
        public int HirinigDetailCode { get; set; }
        public int ApplyForJobCode { get; set; }
        public bool HireResult { get; set; }
        public int? RejectHiringCode { get; set; }
        public DateTime? HirinigDate { get; set; }
        public string HirinigDateHijri { get; set; }
        public string Note { get; set; }
        public ReasonsRejectHiring ReasonsRejectHiringNavigation { get; set; }
        /// <summary>
        /// Empty HashSet by default. Each HirinigRequiredFile links back through HirinigDetailCode.
        /// </summary>
        public ICollection<HirinigRequiredFile> HirinigRequiredFiles { get; set; } = new HashSet<HirinigRequiredFile>();
    }
}
