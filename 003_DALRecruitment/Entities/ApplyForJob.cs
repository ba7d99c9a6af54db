/*
 * Records one user's application to a recruit job. RecruitJobCode, ForeignerUserCode and the
 * optional PersonalInterviewStageCode each pair with a navigation property. Submission, grade and
 * evaluation fields are nullable, so a row can exist before it is submitted or evaluated, with
 * IsSubmitted false by default.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class ApplyForJob
    {
        /// <summary>
        /// [Key] makes this the primary key. HirinigDetails and Notification both carry an
        /// ApplyForJobCode field with this name.
        /// </summary>
        [Key]
        public int ApplyForJobCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public bool IsSubmitted { get; set; }
        public DateTime? SubmissionDate { get; set; }
        public int? TotalGrade { get; set; }
        public byte? EvaluationStatus { get; set; }
        public DateTime? EvaluationDate { get; set; }
        public string EvaluationDateHijri { get; set; }
        public int? PersonalInterviewStageCode { get; set; }
        public byte? PassedStages { get; set; }
        public bool? HaveOffers { get; set; }
        public bool? IsHired { get; set; }
        public bool? IsInternal { get; set; }
        public bool? HaveQuestion { get; set; }
        public byte? killerQuestion { get; set; }
        public bool SendEmailEvalStatus { get; set; }
        public RecruitJob RecruitJobNavigation { get; set; }
        public ForeignerUser ForeignerUserNavigation { get; set; }
        public PersonalInterviewStages PersonalInterviewStagesNavigation { get; set; }
    }
}
