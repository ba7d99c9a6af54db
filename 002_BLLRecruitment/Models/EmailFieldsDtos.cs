/*
 * Value holders for email template placeholders, split over two namespaces. Property names such as
 * CandidateName and Password match @Model placeholders in the seeded templates.
 */
namespace Models.Recruitment
{
    public class ResetPasswordFieldsDto
    {
        public string CandidateName { get; set; }
        public string CandidateNameAr { get; set; }
        public string Password { get; set; }
    }
}

namespace Models.Recruitment._Common
{
    /// <summary>
    /// Interview scheduling fields: candidate, job and stage names in English and Arabic, without
    /// stage numbers.
    /// </summary>
    public class InterviewScheduleFieldsDto
    {
        public string CandidateName { get; set; }
        public string CandidateNameAr { get; set; }
        public string RecruitmentJobNameEn { get; set; }
        public string RecruitmentJobNameAr { get; set; }
        public string StageName { get; set; }
        public string StageNameAr { get; set; }
    }

    /// <summary>
    /// Every field, dates and times included, is a string, so callers format values before filling
    /// a template.
    /// </summary>
    public class JobApplyStepsFieldsDto
    {
        public string CandidateName { get; set; }
        public string CandidateNameAr { get; set; }
        public string StageName { get; set; }
        public string StageNameAr { get; set; }
        public string StageNumber { get; set; }
        public string StageCount { get; set; }
        public string InvitationDate { get; set; }
        public string FromTime { get; set; }
        public string ToTime { get; set; }
        public string Notes { get; set; }
    }
}
