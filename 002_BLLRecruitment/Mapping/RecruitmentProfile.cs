/*
 * Declares the AutoMapper maps between recruitment entities and DTOs. Program registers this
 * profile and also scans its assembly for services. Most maps are two-way through ReverseMap and
 * the rest are one-way; where names differ, such as navigation lists or misspelt entity members,
 * ForMember links them. Several members pick an Arabic or English name from
 * HeaderDataProperties.CurrentLanguage, which the request middleware sets, so the same map yields
 * different text per request. CVBankService uses such a map inside ProjectTo query projections.
 */
using AutoMapper;
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Entities;
using SharedKernel.Recruitment;

namespace BLL.Recruitment
{
    public class RecruitmentProfile : Profile
    {
        public RecruitmentProfile()
        {
            // An open generic map, so PagingResult of one item type maps to PagingResult of
            // another, provided the item types have their own map.
            CreateMap(typeof(PagingResult<>), typeof(PagingResult<>));
            // DTOs carry audit data as a nested CreateModifyDto; this map converts it to and from
            // Audit.
            CreateMap<CreateModifyDto, Audit>().ReverseMap();

            CreateMap<JobType, JobTypeDto>().ReverseMap();
            CreateMap<JobRole, JobRoleDto>().ReverseMap();
            CreateMap<JobCategory, JobCategoryDto>().ReverseMap();
            CreateMap<CompanyDomain, CompanyDomainDto>().ReverseMap();
            CreateMap<CompanySize, CompanySizeDto>().ReverseMap();
            CreateMap<ReasonsRejectHiring, ReasonsRejectHiringDto>().ReverseMap();
            CreateMap<RecEndorsement, EndorsementDto>().ReverseMap();
            CreateMap<RecruitRequiredFiles, RecruitRequiredFilesDto>().ReverseMap();
            // TermAndCondition keeps its audit columns flat, so each one is read from the DTO's
            // nested Audit; the reverse direction comes from ReverseMap.
            CreateMap<TermAndConditionDto, TermAndCondition>()
                .ForMember(d => d.CreatedBy, o => o.MapFrom(s => s.Audit.CreatedBy))
                .ForMember(d => d.CreationDate, o => o.MapFrom(s => s.Audit.CreationDate))
                .ForMember(d => d.ModifiedBy, o => o.MapFrom(s => s.Audit.ModifiedBy))
                .ForMember(d => d.ModificationDate, o => o.MapFrom(s => s.Audit.ModificationDate))
                .ReverseMap();
            CreateMap<JobOfferParameterGroup, JobOfferParameterGroupDto>().ReverseMap();
            CreateMap<JobOfferParameter, JobOfferParameterDto>().ReverseMap();
            // One-way only; no map from ParameterTypeDto back to the entity is declared.
            CreateMap<ParameterType, ParameterTypeDto>();
            // The DTO's list is EvaluationParameterChoice (singular) and is filled from the
            // entity's EvaluationParameterChoices. The reverse map ignores the entity's choice
            // collection, so mapping a DTO onto an EvaluationParameter leaves that collection
            // untouched.
            CreateMap<EvaluationParameter, EvaluationParameterDto>().ForMember(d => d.EvaluationParameterChoice, o => o.MapFrom(s => s.EvaluationParameterChoices)).ReverseMap().ForMember(d => d.EvaluationParameterChoices, o => o.Ignore());
            CreateMap<EvaluationParameterChoice, EvaluationParameterChoiceDto>();
            CreateMap<PersonalInterviewStages, PersonalInterviewStagesDto>().ReverseMap();

            CreateMap<QuestionType, QuestionTypeListDto>();
            // The child lists have different names on each side: QuestionTemplatePositions maps to
            // Rec_QuestionTemplatePositions, and MultiChoiceAnswers maps to
            // LstMultiChoiceAnswerModel.
            CreateMap<QuestionTemplate, QuestionTemplateDto>()
                .ForMember(d => d.Rec_QuestionTemplatePositions, o => o.MapFrom(s => s.QuestionTemplatePositions))
                .ForMember(d => d.LstMultiChoiceAnswerModel, o => o.MapFrom(s => s.MultiChoiceAnswers))
                .ReverseMap();
            CreateMap<QuestionTemplatePositions, QuestionTemplatePositionsDto>().ReverseMap();
            CreateMap<ClosedAnswer, ClosedAnswerDto>().ReverseMap();
            CreateMap<NumRangeAnswer, NumRangeAnswerDto>().ReverseMap();
            CreateMap<DateRangeAnswer, DateRangeAnswerDto>().ReverseMap();
            CreateMap<MultiChoiceAnswer, MultiChoiceAnswerDto>().ReverseMap();
            // These three are one-way: the per-type question template DTOs become the matching
            // answer entities.
            CreateMap<ClosedQuestionTemplateDto, ClosedAnswer>();
            CreateMap<NumRangeQuestionTemplateDto, NumRangeAnswer>();
            CreateMap<DateRangeQuestionTemplateDto, DateRangeAnswer>();

            // The type code, both descriptions and the type name are pulled through
            // QuestionTemplateNavigation, and the type name is chosen by language.
            CreateMap<RecruitJobQuestion, RecruitJobQuestionDto>()
                .ForMember(d => d.QuestionTypeCode, o => o.MapFrom(s => s.QuestionTemplateNavigation.QuestionTypeCode))
                .ForMember(d => d.QuestionDescription, o => o.MapFrom(s => s.QuestionTemplateNavigation.QuestionDescription))
                .ForMember(d => d.QuestionDescription_Arabic, o => o.MapFrom(s => s.QuestionTemplateNavigation.QuestionDescription_Arabic))
                .ForMember(d => d.QuestionTypeName, o => o.MapFrom(s => HeaderDataProperties.CurrentLanguage == Languages.Arabic ? s.QuestionTemplateNavigation.QuestionTypeNavigation.Arabic_Name : s.QuestionTemplateNavigation.QuestionTypeNavigation.Name));
            // The way back is declared separately, without the forward ForMember rules.
            CreateMap<RecruitJobQuestionDto, RecruitJobQuestion>();
            CreateMap<RecruitClosedAnswer, RecruitClosedAnswerDto>().ReverseMap();
            CreateMap<RecruitNumRangeAnswer, RecruitNumRangeAnswerDto>().ReverseMap();
            CreateMap<RecruitDateRangeAnswer, RecruitDateRangeAnswerDto>().ReverseMap();
            CreateMap<RecruitMultiChoiceAnswer, RecruitMultiChoiceAnswerDto>().ReverseMap();
            // Job answers map only from entity to DTO.
            CreateMap<RecruitJobAnswer, RecruitJobAnswerDto>();

            CreateMap<RecruitJob, RecruitJobDto>().ReverseMap();
            CreateMap<RecruitJobStages, RecruitJobStagesDto>().ReverseMap();
            CreateMap<RecruitJobOfferParameter, RecruitJobOfferParameterDto>().ReverseMap();
            CreateMap<RecruitJobCountry, RecruitJobCountryDto>().ReverseMap();
            CreateMap<RecruitJobEducation, RecruitJobEducationDto>().ReverseMap();
            CreateMap<RecruitJobNationality, RecruitJobNationalityDto>().ReverseMap();
            CreateMap<RecruitJobBranch, RecruitJobBranchDto>().ReverseMap();
            CreateMap<RecruitJobOnlineColumnDto, RecruitJobOnlineColumn>();
            CreateMap<ForeignerJobStagesDto, ForeignerJobStage>();

            CreateMap<ForeignerUser, ForeignerUserDto>().ReverseMap();
            CreateMap<ForeignerUser, ForeignerUserListDto>();
            CreateMap<ForeignerUser, ForeignerUserOutPutDto>();
            // Contact fields come from ForeignerUserNavigation, and each lookup name comes from
            // its navigation in the current language.
            CreateMap<RecruitEmployee, RecruitEmployeeDto>()
                .ForMember(d => d.Name, o => o.MapFrom(s => s.ForeignerUserNavigation.Name))
                .ForMember(d => d.Arabic_Name, o => o.MapFrom(s => s.ForeignerUserNavigation.Arabic_Name))
                .ForMember(d => d.Email, o => o.MapFrom(s => s.ForeignerUserNavigation.Email))
                .ForMember(d => d.PhoneNumber, o => o.MapFrom(s => s.ForeignerUserNavigation.PhoneNumber))
                .ForMember(d => d.PersonalPhoto, o => o.MapFrom(s => s.ForeignerUserNavigation.PersonalPhoto))
                .ForMember(d => d.NationalityName, o => o.MapFrom(s => HeaderDataProperties.CurrentLanguage == Languages.Arabic ? s.NationalityNavigation.Arabic_Name : s.NationalityNavigation.Name))
                .ForMember(d => d.CountryName, o => o.MapFrom(s => HeaderDataProperties.CurrentLanguage == Languages.Arabic ? s.CountryNavigation.Arabic_Name : s.CountryNavigation.Name))
                .ForMember(d => d.CityName, o => o.MapFrom(s => HeaderDataProperties.CurrentLanguage == Languages.Arabic ? s.CityNavigation.Arabic_Name : s.CityNavigation.Name))
                .ForMember(d => d.VisaStatusName, o => o.MapFrom(s => HeaderDataProperties.CurrentLanguage == Languages.Arabic ? s.VisaStatusNavigation.Arabic_Name : s.VisaStatusNavigation.Name))
                .ForMember(d => d.MaritalStatusName, o => o.MapFrom(s => HeaderDataProperties.CurrentLanguage == Languages.Arabic ? s.MaritalStatuNavigation.Arabic_Name : s.MaritalStatuNavigation.Name))
                .ForMember(d => d.MilitaryStatusName, o => o.MapFrom(s => HeaderDataProperties.CurrentLanguage == Languages.Arabic ? s.MilitaryNavigation.Arabic_Name : s.MilitaryNavigation.Name));
            // This map is declared without those rules, so the DTO's contact fields are not routed
            // back to ForeignerUserNavigation.
            CreateMap<RecruitEmployeeDto, RecruitEmployee>();

            CreateMap<ApplyForJob, ApplyForJobDto>().ReverseMap();
            // CandidateTotalGrade and JobHaveQuestion take their values from TotalGrade and
            // HaveQuestion.
            CreateMap<ApplyForJob, RecruitJobCandidatesDto>()
                .ForMember(d => d.CandidateTotalGrade, o => o.MapFrom(s => s.TotalGrade))
                .ForMember(d => d.JobHaveQuestion, o => o.MapFrom(s => s.HaveQuestion));
            // The entity member is spelt SendInvetation; ForMember links it to the DTO's
            // SendInvitation.
            CreateMap<JobApplyingStages, JobApplyingStagesDto>()
                .ForMember(d => d.SendInvitation, o => o.MapFrom(s => s.SendInvetation))
                .ReverseMap();
            CreateMap<JobApplyingStageDetail, JobApplyingStageDetailDto>().ReverseMap();
            CreateMap<JobApplyingStageEvaluation, JobApplyingStageEvaluationDto>().ReverseMap();
            CreateMap<JobApplyingStageFiles, JobApplyingStageFilesDto>().ReverseMap();
            CreateMap<InterviewScheduleDto, InterviewSchedule>();
            // The search entity converts to its DTO, and the CandidateApplyingStagesModel rows
            // built by GetCandidateApplyingStages convert to CandidateApplyingStagesDto.
            CreateMap<CandidateApplyingStagesSearch, CandidateApplyingStagesSearchDto>();
            CreateMap<CandidateApplyingStagesModel, CandidateApplyingStagesDto>();
            CreateMap<JobOffer, JobOfferDto>().ReverseMap();
            CreateMap<JobOfferDetail, JobOfferDetailDto>().ReverseMap();
            // Hiring DTOs map one way, and the DTO's Rec_HirinigRequiredFiles list fills the
            // entity's HirinigRequiredFiles.
            CreateMap<HiringDetailsDto, HirinigDetails>()
                .ForMember(d => d.HirinigRequiredFiles, o => o.MapFrom(s => s.Rec_HirinigRequiredFiles));
            CreateMap<HiringRequiredFilesDto, HirinigRequiredFile>();
        }
    }
}
