/*
 * Carries the search filters and result rows for a job's candidate list, plus a search filter for
 * a job's questions. Both search types extend QuickSearchDto. Every Srch filter is nullable, so it
 * can be left unset.
 */
using System;
using SharedKernel.Global.Dto;

namespace DAL.Recruitment.Models
{
    public class RecruitJobCandidatesSearchDto : QuickSearchDto
    {
        public int? SrchRecruitJobCode { get; set; }
        public int? SrchForeignerUserCode { get; set; }
        /// <summary>
        /// SrchEvaluationStatus is an int?, while the result's EvaluationStatus is a byte. A value
        /// such as EvaluationStatus.Accept (1) therefore needs a cast to fit either one.
        /// </summary>
        public int? SrchEvaluationStatus { get; set; }
        public byte? SrchKillerQuestion { get; set; }
        public int? SrchAnswerGradeFrom { get; set; }
        public int? SrchAnswerGradeTo { get; set; }
        public DateTime? SrchFromDate { get; set; }
        public DateTime? SrchToDate { get; set; }
        public string StrUserCode { get; set; }
    }

    public class RecruitJobCandidatesDto
    {
        public int ApplyForJobCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public DateTime? SubmissionDate { get; set; }
        public int CandidateTotalGrade { get; set; }
        public byte EvaluationStatus { get; set; }
        public string CountryName { get; set; }
        public string CityName { get; set; }
        public string JobPositionName { get; set; }
        public string CandidateNmae { get; set; }
        public int GenderCode { get; set; }
        public byte? KillerQuestion { get; set; }
        /// <summary>
        /// These nullable bool flags can stay null when the code that fills the row leaves them
        /// unset.
        /// </summary>
        public bool? JobHaveQuestion { get; set; }
        public bool? IsInternal { get; set; }
        public bool SendEmailEvalStatus { get; set; }
        public bool? HaveOffers { get; set; }
        public bool? IsHired { get; set; }
    }

    public class RecruitJobQuestionSearch : QuickSearchDto
    {
        public int? QuestionTypeCode { get; set; }
        public int RecruitJobCode { get; set; }
    }
}
