/*
 * Property-only classes for a job posting and its linked stages, offer parameters, country,
 * education, nationality, branch and question lists, plus the application, stage and external-user
 * shapes around it. RecruitJobDto is the only class here with logic: setting its Audit object
 * copies each non-null creation and modification value onto its flat fields. Child records point
 * back through RecruitJobCode and start as empty lists on the job, while the stage classes leave
 * their responsible-user lists null.
 */
using System;
using System.Collections.Generic;
using SharedKernel.Global.Dto;

namespace Models.Recruitment
{
    public class RecruitJobDto
    {
        /// <summary>
        /// Nullable key, so a job can carry no code; the child classes point back through a
        /// non-nullable RecruitJobCode.
        /// </summary>
        public int? RecruitJobCode { get; set; }
        public string PositionCode { get; set; }
        public string PositionName { get; set; }
        public int JobCategoryCode { get; set; }
        public string JobCategoryName { get; set; }
        public int WorkSiteCode { get; set; }
        public string WorkSiteName { get; set; }
        public int? JobRoleCode { get; set; }
        public int? JobTypeCode { get; set; }
        public int? ContractCode { get; set; }
        public int? GenderCode { get; set; }
        public byte? GeneralTypeCode { get; set; }
        public int? NewEmployeesRequestCode { get; set; }
        /// <summary>
        /// UserCodeResponsibleEvaluation is held as a single string, not a list.
        /// </summary>
        public string UserCodeResponsibleEvaluation { get; set; }
        public bool OnlineStatus { get; set; }
        public bool ShowConditionJob { get; set; }
        public DateTime? LastApplayDate { get; set; }
        public int Status { get; set; }
        public bool IsActive { get; set; }
        public string FilePath { get; set; }
        /// <summary>
        /// Content holds file bytes in memory next to FilePath; nothing here links the two.
        /// </summary>
        public byte[] Content { get; set; }
        /// <summary>
        /// These four flat fields are written both directly and by the Audit setter below.
        /// </summary>
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        /// <summary>
        /// Backing field for Audit; the getter returns this exact object, not one built from the
        /// flat fields, so setting CreatedBy directly leaves Audit unchanged.
        /// </summary>
        private CreateModifyDto _audit;
        /// <summary>
        /// The setter stores the object and copies each of its four values only when both the
        /// object and that value are non-null; otherwise the flat field keeps what it had. Example:
        /// with CreatedBy 5 already set, assigning an Audit whose CreatedBy is null and ModifiedBy
        /// is 7 leaves CreatedBy 5 and sets ModifiedBy 7; assigning null changes none of them. So
        /// assigning Audit can never clear a flat field.
        /// </summary>
        public CreateModifyDto Audit { get => _audit; set { _audit = value; CreatedBy = value?.CreatedBy ?? CreatedBy; CreationDate = value?.CreationDate ?? CreationDate; ModifiedBy = value?.ModifiedBy ?? ModifiedBy; ModificationDate = value?.ModificationDate ?? ModificationDate; } }
        /// <summary>
        /// All seven lists start empty, so a new job can be filled without null checks.
        /// </summary>
        public List<RecruitJobStagesDto> RecruitJobStages { get; set; } = new List<RecruitJobStagesDto>();
        public List<RecruitJobOfferParameterDto> RecruitJobOfferParameters { get; set; } = new List<RecruitJobOfferParameterDto>();
        public List<RecruitJobCountryDto> RecruitJobCountries { get; set; } = new List<RecruitJobCountryDto>();
        public List<RecruitJobEducationDto> RecruitJobEducations { get; set; } = new List<RecruitJobEducationDto>();
        public List<RecruitJobNationalityDto> RecruitJobNationalities { get; set; } = new List<RecruitJobNationalityDto>();
        public List<RecruitJobBranchDto> RecruitJobBranchs { get; set; } = new List<RecruitJobBranchDto>();
        public List<RecruitJobQuestionDto> RecruitJobQuestions { get; set; } = new List<RecruitJobQuestionDto>();
    }

    /// <summary>
    /// Adds nullable job filters to the quick-search fields; SrchPositionCode is a string, like
    /// PositionCode.
    /// </summary>
    public class RecruitJobSearch : QuickSearchDto
    {
        public int? SrchJobCategoryCode { get; set; }
        public string SrchPositionCode { get; set; }
        public int? SrchJobRoleCode { get; set; }
        public int? SrchWorkSiteCode { get; set; }
    }

    public class RecruitJobStagesDto
    {
        public int RecruitJobStageCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int PersonalInterviewStageCode { get; set; }
        public string PersonalInterviewStageName { get; set; }
        /// <summary>
        /// StepNumber is a plain int, so an unset step reads 0.
        /// </summary>
        public int StepNumber { get; set; }
        public string UserCodeResponsibleInterview { get; set; }
        /// <summary>
        /// Not initialised, so it is null until assigned, and nothing here keeps it matched with
        /// the UserCodeResponsibleInterview string.
        /// </summary>
        public List<int> UserCodeResponsibleList { get; set; }
        public bool IsSelected { get; set; }
    }

    public class RecruitJobOfferParameterDto
    {
        public int RecruitJobOfferParameterCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int JobOfferParameterCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int ParameterType { get; set; }
        public int StepNumber { get; set; }
    }

    public class RecruitJobCountryDto
    {
        public int RecruitJobCountryCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int CountryCode { get; set; }
    }

    public class RecruitJobEducationDto
    {
        public int RecruitJobEducationCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int EducationCode { get; set; }
    }

    public class RecruitJobNationalityDto
    {
        public int RecruitJobNationalityCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int NationalityCode { get; set; }
    }

    public class RecruitJobBranchDto
    {
        public int RecruitJobBranchCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int BranchId { get; set; }
    }

    public class RecruitJobOnlineColumnDto
    {
        public int RecruitJobOnlineColumnCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int RecruitColumnCode { get; set; }
        public string RecruitColumnName { get; set; }
        public bool IsOnline { get; set; }
        public bool ShowConditionJob { get; set; }
    }

    public class ApplyForJobDto
    {
        /// <summary>
        /// Nullable key, so an application can carry no code; the rest of the record keys on
        /// RecruitJobCode and ForeignerUserCode.
        /// </summary>
        public int? ApplyForJobCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public bool IsSubmitted { get; set; }
        public DateTime? SubmissionDate { get; set; }
        public int? TotalGrade { get; set; }
        public byte? EvaluationStatus { get; set; }
        public DateTime? EvaluationDate { get; set; }
        public string EvaluationDateHijri { get; set; }
        public int? PersonalInterviewStageCode { get; set; }
        public string PersonalInterviewStageName { get; set; }
        public byte? PassedStages { get; set; }
        public bool? HaveOffers { get; set; }
        public bool? IsHired { get; set; }
        public bool? IsInternal { get; set; }
        /// <summary>
        /// HaveQuestion (bool?) and HaveQuestions (bool) are separate fields; setting one leaves
        /// the other unchanged.
        /// </summary>
        public bool? HaveQuestion { get; set; }
        public byte? killerQuestion { get; set; }
        public bool HaveQuestions { get; set; }
        public bool SendEmailEvalStatus { get; set; }
        public byte? GeneralTypeCode { get; set; }
        public string NotificationUrl { get; set; }
        public string CandidateName { get; set; }
        public string PositionCode { get; set; }
        public int? NewEmployeesRequestCode { get; set; }
    }

    /// <summary>
    /// Same shape as RecruitJobStagesDto but also keyed by ForeignerUserCode, with a CantChange
    /// flag and the same uninitialised user list.
    /// </summary>
    public class ForeignerJobStagesDto
    {
        public int ForeignerJobStageCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public int PersonalInterviewStageCode { get; set; }
        public string PersonalInterviewStageName { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int StepNumber { get; set; }
        public string UserCodeResponsibleInterview { get; set; }
        public List<int> UserCodeResponsibleList { get; set; }
        public bool IsSelected { get; set; }
        public bool CantChange { get; set; }
    }

    public class ForeignerUserDto
    {
        public int ForeignerUserCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string PersonalPhoto { get; set; }
        /// <summary>
        /// Password is carried here but not on ForeignerUserOutPutDto, which otherwise repeats
        /// these fields.
        /// </summary>
        public string Password { get; set; }
        public bool ApproveTermsAndConditions { get; set; }
    }

    public class ForeignerUserListDto
    {
        public int ForeignerUserCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    public class ForeignerUserOutPutDto
    {
        public int ForeignerUserCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string PersonalPhoto { get; set; }
        public bool ApproveTermsAndConditions { get; set; }
    }

    public class ForeignerUserResetPasswordDto
    {
        public int ForeignerUserCode { get; set; }
        /// <summary>
        /// Holds a plain and a hashed password string side by side; nothing in this class computes
        /// one from the other.
        /// </summary>
        public string PasswordPlain { get; set; }
        public string PasswordHashed { get; set; }
    }

    /// <summary>
    /// Pairs a ForeignerUserOutPutDto with a RecruitEmployeeDto; both references are null until
    /// set.
    /// </summary>
    public class ApiForeignerUserAndCandidatesCustom
    {
        public ForeignerUserOutPutDto ForeignerUserNavigation { get; set; }
        public RecruitEmployeeDto RecruitEmployeeNavigation { get; set; }
    }
}
