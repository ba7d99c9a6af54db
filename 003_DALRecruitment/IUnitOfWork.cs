/*
 * Declares the single access point for the recruitment data layer: every repository is a get-only
 * property, LogData is settable, and Commit returns an int. The repositories use
 * IGenericAuditRepository, IGenericRepository, IGenericReadRepository or an entity-specific
 * interface that adds domain queries. The file also defines enums for question types, killer
 * question results, offer states, the system menu and privilege codes. The owner of the unit must
 * dispose it.
 */
using SharedKernel.Global.Entities;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using System;
using SharedKernel.Recruitment;

namespace DAL.Recruitment
{
    public interface IUnitOfWork : IDisposable
    {
        LogData LogData { get; set; }
        /// <summary>
        /// The shown repository writes such as Add, Edit and Remove return void, so Commit is the
        /// member through which a caller gets an int back from the unit.
        /// </summary>
        int Commit();

        /// <summary>
        /// Only CommonRepo's interface extends IDisposable; IConfigParametersRepo does not.
        /// </summary>
        ICommonRepo CommonRepo { get; }

        IConfigParametersRepo ConfigParameterRepository { get; }

        /// <summary>
        /// Eleven properties, from CompanySize through JobOfferParameterGroup, use
        /// IGenericAuditRepository rather than IGenericRepository.
        /// </summary>
        IGenericAuditRepository<CompanySize> CompanySizeRepository { get; }

        IGenericAuditRepository<CompanyDomain> CompanyDomainRepository { get; }

        /// <summary>
        /// PersonalInterviewStages is exposed twice: here through IGenericAuditRepository, and
        /// below as PersonalInterviewStageRepository through IPersonalInterviewStageRepository. The
        /// two names differ only by the plural s, so check which members the caller needs before
        /// picking one.
        /// </summary>
        IGenericAuditRepository<PersonalInterviewStages> PersonalInterviewStagesRepository { get; }

        IGenericAuditRepository<ReasonsRejectHiring> ReasonsRejectHiringRepository { get; }

        IGenericAuditRepository<RecruitRequiredFiles> RecruitRequiredFilesRepository { get; }

        IGenericAuditRepository<JobCategory> JobCategoryRepository { get; }

        IGenericAuditRepository<VisaStatus> VisaStatusRepository { get; }

        IGenericAuditRepository<WorkSite> WorkSiteRepository { get; }

        IGenericAuditRepository<JobRole> JobRoleRepository { get; }

        IGenericAuditRepository<JobType> JobTypeRepository { get; }

        IGenericAuditRepository<JobOfferParameterGroup> JobOfferParameterGroupRepository { get; }

        /// <summary>
        /// Nine properties, from EvaluationParameter through RecruitJobOnlineColumn, use
        /// IGenericRepository, which offers range add and remove but no string-id lookup.
        /// EvaluationParameter goes through this generic interface, not through
        /// IEvaluationParameterRepo.
        /// </summary>
        IGenericRepository<EvaluationParameter> EvaluationParameterRepository { get; }

        IGenericRepository<EvaluationParameterChoice> EvaluationParameterChoiceRepository { get; }

        IGenericRepository<ParameterType> ParameterTypeRepository { get; }

        IGenericRepository<EvaluationInterviewStage> EvaluationInterviewStageRepository { get; }

        /// <summary>
        /// HirinigDetails is also read through ApplyForJobsRepository.GetHiringDetails and written
        /// through SaveHiringDetails, so this entity has two access paths on the unit.
        /// </summary>
        IGenericRepository<HirinigDetails> HirinigDetailsRepository { get; }

        IGenericRepository<JobOfferParameter> JobOfferParameterRepository { get; }

        IGenericRepository<RecruitJobOfferParameter> RecruitJobOfferParameterRepository { get; }

        IGenericRepository<RecEndorsement> EndorsementRepository { get; }

        IGenericRepository<RecruitJobOnlineColumn> RecruitJobOnlineColumnRepository { get; }

        IQuestionTemplateRepository<QuestionTemplate> QuestionTemplateRepository { get; }

        /// <summary>
        /// Positions are read-only through this unit, because IGenericReadRepository has no Add,
        /// Edit or Remove; it offers GetById by string as well as by int.
        /// </summary>
        IGenericReadRepository<Position> PositionRepository { get; }

        IRecruitJobRepository<RecruitJob> RecruitJobRepository { get; }

        /// <summary>
        /// The type argument binds IApplyForJobsRepository's same-named type parameter to the
        /// ApplyForJob entity type.
        /// </summary>
        IApplyForJobsRepository<ApplyForJob> ApplyForJobsRepository { get; }

        /// <summary>
        /// RecruitEmployee is served by two repositories: this one for candidate lookups and
        /// undeclared positions, and CVBankRepository for create, edit and remove. Profile sections
        /// come from RecruitEmployeeDataRepository.
        /// </summary>
        IRecruitEmployeeRepository<RecruitEmployee> RecruitEmployeeRepository { get; }

        /// <summary>
        /// GetCandidatesForInvitation exists here without arguments, returning JobApplyingStages,
        /// and on CandidateApplyingStagesRepository with a search DTO, returning
        /// CandidateApplyingStagesModel; the two are not interchangeable.
        /// </summary>
        IJobApplyingStagesRepository<JobApplyingStages> JobApplyingStagesRepository { get; }

        IRecruitJobQuestionRepository<RecruitJobQuestion> RecruitJobQuestionRepository { get; }

        IRecruitJobAnswerRepository<RecruitJobAnswer> RecruitJobAnswerRepository { get; }

        IRecruitJobStagesRepository<RecruitJobStages> RecruitJobStagesRepository { get; }

        IPersonalInterviewStageRepository<PersonalInterviewStages> PersonalInterviewStageRepository { get; }

        IEmailTemplateLevelRepository<EmailTemplateLevel> EmailTemplateLevelRepository { get; }

        /// <summary>
        /// This repository's GetForeignerJobStageForRecJob and
        /// ApplyForJobsRepository.GetForeignerJobStages both return ForeignerJobStage lists for a
        /// recruit job and foreigner user, with the same argument order.
        /// IForeignerJobStagesRepository, like ICandidateApplyingStagesRepository,
        /// IRecruitEmployeeDataRepository and IInterviewScheduleRepository, is non-generic and does
        /// not extend IDomainRepository.
        /// </summary>
        IForeignerJobStagesRepository ForeignerJobStagesRepository { get; }

        IForeignerUsersRepository<ForeignerUser> ForeignerUsersRepository { get; }

        ISecurityUserRepository<SecurityUser> SecurityUserRepository { get; }

        INotificationRepository<Notification> notificationRepository { get; }

        ICandidateApplyingStagesRepository CandidateApplyingStagesRepository { get; }

        IRecruitEmployeeDataRepository RecruitEmployeeDataRepository { get; }

        ITermAndConditionRepository<TermAndCondition> TermAndConditionRepository { get; }

        ICVBankRepository<RecruitEmployee> CVBankRepository { get; }

        /// <summary>
        /// IInterviewScheduleRepository extends IDisposable; its batch save takes a whole list of
        /// schedules.
        /// </summary>
        IInterviewScheduleRepository InterviewScheduleRepository { get; }
    }

    /// <summary>
    /// The explicit values run from 1 to 5 with no zero member, so default(QuestionTypes) is 0,
    /// which matches no named value. The four types after OpenQuestion each have a matching Edit
    /// member on IQuestionTemplateRepository and a matching getter on
    /// IRecruitJobQuestionRepository.
    /// </summary>
    public enum QuestionTypes
    {
        OpenQuestion = 1,
        ClosedQuestion = 2,
        NumRangeQuestion = 3,
        DateRangeQuestion = 4,
        MultiChoiceQuestion = 5
    }

    /// <summary>
    /// The values run from 1 to 3 with no zero member, so an unassigned field of this type holds 0,
    /// not NotExist.
    /// </summary>
    public enum KillerQuestionStatus
    {
        Compatible = 1,
        InCompatible = 2,
        NotExist = 3
    }

    /// <summary>
    /// Pending is 0, so a default or unassigned OfferStatus reads as Pending. The refusal states
    /// are 2, 4 and 5, one for each party named in the member, and Cancel is 6.
    /// </summary>
    public enum OfferStatus
    {
        Pending = 0,
        ApprovedByCandidate = 1,
        RefucedByCandidate = 2,
        ApprovedByRecruiter = 3,
        RefucedByRecruiter = 4,
        RefucedByRequestTrack = 5,
        Cancel = 6,
    }

    /// <summary>
    /// Holds one member with an explicit integer value; casting it yields that integer.
    /// </summary>
    public enum SystemMenus
    {
        Recruitment = 47
    }

    /// <summary>
    /// Every member has an explicit value, so inserting or reordering members leaves the existing
    /// codes unchanged, while changing a value changes what a cast of that member yields. The
    /// grouping comments follow screens, not numeric order: for example JobView is 5009 but JobSave
    /// is 5117, and RecruitmentTermAndConditionSave at 5155 is listed after
    /// WithRedisplayForAllUserSave at 5156.
    /// </summary>
    public enum RecruitmentPrivileges
    {
        // << JobCategory
        JobCategoryView = 5003,
        JobCategoryAdd = 5004,
        JobCategoryEdit = 5005,
        JobCategoryDelete = 5006,
        JobCategorySave = 5007,
        // << Job
        JobView = 5009,
        JobEdit = 5010,
        JobSave = 5117,
        JobConditionsSave = 5118,
        // << VisaStatus
        VisaStatusView = 5012,
        VisaStatusAdd = 5013,
        VisaStatusEdit = 5014,
        VisaStatusDelete = 5015,
        VisaStatusSave = 5016,
        // << CompanyDomain
        CompanyDomainView = 5018,
        CompanyDomainAdd = 5019,
        CompanyDomainEdit = 5020,
        CompanyDomainDelete = 5021,
        CompanyDomainSave = 5022,
        // << CompanySize
        CompanySizeView = 5024,
        CompanySizeAdd = 5025,
        CompanySizeEdit = 5026,
        CompanySizeDelete = 5027,
        CompanySizeSave = 5028,
        // << WorkSite
        WorkSiteView = 5030,
        WorkSiteAdd = 5031,
        WorkSiteEdit = 5032,
        WorkSiteDelete = 5033,
        WorkSiteSave = 5034,
        // << QuestionTemplate
        QuestionTemplateView = 5036,
        QuestionTemplateAdd = 5037,
        QuestionTemplateEdit = 5038,
        QuestionTemplateDelete = 5039,
        QuestionTemplateSave = 5040,
        // << RecruitJob
        RecruitJobView = 5042,
        RecruitJobAdd = 5043,
        RecruitJobEdit = 5044,
        RecruitJobDelete = 5045,
        RecruitJobSave = 5046,
        ShowFieldsOnlineRecruitJob = 5133,
        FieldsOnlineRecruitJobSave = 5134,
        // << RecruitJobQuestion
        RecruitJobQuestionView = 5048,
        RecruitJobQuestionAdd = 5049,
        RecruitJobQuestionEdit = 5050,
        RecruitJobQuestionDelete = 5051,
        RecruitJobQuestionSave = 5052,
        // UpdateAnswer
        RecruitJobQuestionAnswerUpdate = 5142,
        // << RecruitJobCandidates
        RecruitJobCandidatesView = 5054,
        RecruitJobCandidateSave = 5056,
        CandidateQuestionAnswerView = 5086,
        // << StagesApplayForJob
        StagesApplayForJobView = 5058,
        StagesApplayForJobSave = 5059,
        StagesApplayForJobAdd = 5060,
        StagesApplayForJobEdit = 5061,
        StagesApplayForJobDelete = 5062,
        // << CandidateInvitation
        CandidateInvitationView = 5064,
        SendCandidateInvitation = 5066,
        //<<InterviewResult
        InterviewResultView = 5068,
        CandidateDetails = 5069,
        EnterInterviewResult = 5070,
        // << JobOffer
        JobOfferView = 5072,
        JobOfferAdd = 5074,
        // << JobOfferHiring
        HireCandidatesView = 5076, // show page HireCandidate
        HireJobOfferView = 5078, // show page HireJobOffer
        HireCandidatesSave = 5079,
        HireCandidatesPending = 5121, //view recruit job pending hires
        // << JobOfferParameters
        JobOfferParametersView = 5081,
        JobOfferParametersAdd = 5082,
        JobOfferParametersEdit = 5083,
        JobOfferParametersSave = 5084,
        JobOfferParametersDelete = 5085,
        JobOfferParametersSortingView = 5147,
        JobOfferParametersSortingSave = 5148,
        // << JobRole
        JobRolesView = 5088,
        JobRolesAdd = 5089,
        JobRolesEdit = 5090,
        JobRolesSave = 5091,
        JobRolesDelete = 5092,
        // << JobOfferParameterGroup
        JobOfferParameterGroupsView = 5123,
        JobOfferParameterGroupsAdd = 5124,
        JobOfferParameterGroupsEdit = 5125,
        JobOfferParameterGroupsDelete = 5126,
        JobOfferParameterGroupsSave = 5127,
        // << JobType
        JobTypesView = 5094,
        JobTypesAdd = 5095,
        JobTypesEdit = 5096,
        JobTypesSave = 5097,
        JobTypesDelete = 5098,
        // << StatusOfCandidates
        StatusOfCandidatesView = 5100,
        // << RejectHiring
        RejectHiringView = 5102,
        RejectHiringAdd = 5103,
        RejectHiringEdit = 5104,
        RejectHiringDelete = 5105,
        RejectHiringSave = 5106,
        // << EvaluationParameter
        EvaluationParametersView = 5108,
        EvaluationParametersAdd = 5109,
        EvaluationParametersEdit = 5110,
        EvaluationParametersSave = 5111,
        EvaluationParametersDelete = 5112,
        //EvaluationInterview
        EvaluationInterviewView = 5113,
        EvaluationInterviewAdd = 5114,
        EvaluationInterviewSave = 5115,
        EvaluationInterviewDelete = 5116,

        // << OnlineRecruitmentLink
        OnlineRecruitmentLinkView = 5120,
        EndorsementSave = 5132,
        HireCandidateRequestAdd = 5135,

        // << RecruitRequiredFile
        RecruitRequiredFileView = 5137,
        RecruitRequiredFileAdd = 5138,
        RecruitRequiredFileEdit = 5139,
        RecruitRequiredFileDelete = 5140,
        RecruitRequiredFileSave = 5141,

        ChangeRecruitJobStageView = 5144,
        ChangeRecruitJobStageSave = 5145,
        WithRedisplayForAllUserSave = 5156,
        RecruitmentTermAndConditionSave = 5155,

        // << CVBank
        CVBankView = 5158,
        CVBankAdd = 5159,
        CVBankEdit = 5160,
        CVBankDelete = 5161,
        CVBankSave = 5162,

        InterviewScheduleView = 5164,
        InterviewScheduleAdd = 5165,

        /// <summary>
        /// At 5129 this sits out of numeric order with its neighbours at 5164 and 5166, so sorting
        /// by value does not keep the list's layout.
        /// </summary>
        UndeclaredPositionView = 5129 ,

        ResponsibleForEvaluationStages = 5166,
        ResponsibleForEvaluationStagesView = 5167,
        ResponsibleForEvaluationStagesSave = 5168,
    }
}
