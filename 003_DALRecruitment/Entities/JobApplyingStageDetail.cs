/*
 * One round of a job applying stage, linked by JobApplyingStageCode and listed in
 * JobApplyingStages.JobApplyingStageDetails. It holds the invitation email's subject, content, CC
 * and sent flag, the invitation date and time window, notes, a result status, and the evaluations
 * recorded for the round.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class JobApplyingStageDetail
    {
        [Key]
        public int JobApplyingStageDetailCode { get; set; }
        public int JobApplyingStageCode { get; set; }
        public string EmailSubject { get; set; }
        public string EmailContent { get; set; }
        public string EmailCC { get; set; }
        public bool? SentByEmail { get; set; }
        public DateTime? InvitationDate { get; set; }
        public string InvitationDateHijri { get; set; }
        public TimeSpan? FromTime { get; set; }
        public TimeSpan? ToTime { get; set; }
        public string Notes { get; set; }
        public byte? ResultStatus { get; set; }
        public int? HasAnotherInterview { get; set; }
        /// <summary>
        /// CreatedBy and CreationDate are required, while the modification fields are nullable, so
        /// a row written once has no modification data.
        /// </summary>
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public ICollection<JobApplyingStageEvaluation> JobApplyingStageEvaluations { get; set; } = new HashSet<JobApplyingStageEvaluation>();
    }
}
