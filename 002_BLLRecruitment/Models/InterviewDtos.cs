/*
 * Property-only classes that carry interview stages, per-candidate stage records with their
 * invitation details, schedules, evaluations and files, job offers and hiring results; none has
 * logic. Records nest by code: a JobApplyingStagesDto holds detail records that repeat its
 * JobApplyingStageCode, and each detail holds its own schedule, evaluation and file lists. Most
 * collection properties start as empty lists so callers can add to them at once, but some stay
 * null until assigned, as noted where they appear.
 */
using System;
using System.Collections.Generic;
using SharedKernel.Global.Dto;

namespace Models.Recruitment
{
    /// <summary>
    /// The stage code is nullable here, so an instance can carry no code at all, whereas the
    /// classes that point at a stage use a plain int that reads 0 when unset.
    /// </summary>
    public class PersonalInterviewStagesDto
    {
        public int? PersonalInterviewStageCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public bool NeedInvatition { get; set; }
        public CreateModifyDto Audit { get; set; }
    }

    /// <summary>
    /// Adds no members: it is the DAL search type under this namespace, so an instance can go
    /// anywhere the base type is expected.
    /// </summary>
    public class CandidateApplyingStagesSearch : DAL.Recruitment.Models.CandidateApplyingStagesSearchDto
    {
    }

    /// <summary>
    /// Likewise an empty subclass of the DAL model, usable wherever that model is.
    /// </summary>
    public class CandidateApplyingStagesDto : DAL.Recruitment.Models.CandidateApplyingStagesModel
    {
    }

    public class JobApplyingStagesDto
    {
        public int JobApplyingStageCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public int PersonalInterviewStageCode { get; set; }
        public string PersonalInterviewStageName { get; set; }
        /// <summary>
        /// TestResult is a plain int, so an unset result reads 0 and can't be told apart from a
        /// real 0.
        /// </summary>
        public int TestResult { get; set; }
        public bool SendInvitation { get; set; }
        public bool SendToManger { get; set; }
        public string JobPositionName { get; set; }
        public string CandidateNmae { get; set; }
        public int GenderCode { get; set; }
        public string CountryName { get; set; }
        public string CityName { get; set; }
        /// <summary>
        /// Starts empty; the detail class repeats JobApplyingStageCode as its link back to this
        /// record, and nothing here checks that the two agree.
        /// </summary>
        public List<JobApplyingStageDetailDto> JobApplyingStageDetails { get; set; } = new List<JobApplyingStageDetailDto>();
    }

    public class JobApplyingStageDetailDto
    {
        public int JobApplyingStageDetailCode { get; set; }
        public int JobApplyingStageCode { get; set; }
        public int PersonalInterviewStageCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public string EmailSubject { get; set; }
        public string EmailContent { get; set; }
        public string EmailCC { get; set; }
        public bool? SentByEmail { get; set; }
        public string NotificationUrl { get; set; }
        public int? InterviewScheduleCode { get; set; }
        /// <summary>
        /// Each date here, and the creation and modification dates below, comes with a separate
        /// Hijri string; nothing in this class derives one from the other, so whoever sets one sets
        /// the other.
        /// </summary>
        public DateTime? InvitationDate { get; set; }
        public string InvitationDateHijri { get; set; }
        public TimeSpan? FromTime { get; set; }
        public TimeSpan? ToTime { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// ResultStatus and HasAnotherInterview are nullable, so a detail can leave them unset,
        /// which stays distinct from 0.
        /// </summary>
        public byte? ResultStatus { get; set; }
        public int? HasAnotherInterview { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        /// <summary>
        /// These three lists start empty, so a new detail reads them as empty rather than null.
        /// </summary>
        public List<InterviewScheduleDto> InterviewScheduleList { get; set; } = new List<InterviewScheduleDto>();
        public List<JobApplyingStageEvaluationDto> JobApplyingStageEvaluations { get; set; } = new List<JobApplyingStageEvaluationDto>();
        public List<JobApplyingStageFilesDto> Rec_JobApplyingStageFiles { get; set; } = new List<JobApplyingStageFilesDto>();
    }

    public class JobApplyingStageEvaluationDto
    {
        public int JobApplyingStageEvaluationCode { get; set; }
        public int JobApplyingStageDetailCode { get; set; }
        public int EvaluationInterviewStageCode { get; set; }
        public int ParameterType { get; set; }
        public string ParameterName { get; set; }
        public int MaxValueDegree { get; set; }
        public string ParameterValue { get; set; }
        /// <summary>
        /// Not initialised, unlike most lists in these classes, so it is null until a caller
        /// assigns it.
        /// </summary>
        public List<EvaluationParameterChoiceDto> EvaluationParameterChoice { get; set; }
    }

    public class JobApplyingStageFilesDto
    {
        public int JobApplyingStageFileCode { get; set; }
        public int JobApplyingStageCode { get; set; }
        public string FileName { get; set; }
        public byte[] Content { get; set; }
    }

    public class InterviewScheduleDto
    {
        public int InterviewScheduleCode { get; set; }
        public int JobApplyingStageCode { get; set; }
        /// <summary>
        /// Date is a non-nullable DateTime, so an unset schedule reads DateTime.MinValue, while the
        /// two times are nullable and can be absent.
        /// </summary>
        public DateTime Date { get; set; }
        public TimeSpan? FromTime { get; set; }
        public TimeSpan? ToTime { get; set; }
        public bool IsSelected { get; set; }
    }

    public class InterviewScheduleViewDataDto
    {
        public int JobApplyingStageCode { get; set; }
        public bool SendInvetation { get; set; }
        public string JobPositionName { get; set; }
        public string CandidateNmae { get; set; }
        public string CountryName { get; set; }
        public string CityName { get; set; }
        public string PersonalInterviewStageName { get; set; }
        /// <summary>
        /// A flattened view of one stage record with its schedules; this list is not initialised
        /// and is null until set.
        /// </summary>
        public List<InterviewScheduleDto> InterviewScheduleList { get; set; }
    }

    /// <summary>
    /// Bundles one stage detail with separately held file and evaluation lists; those lists are not
    /// initialised, and nothing here ties them to the detail's own Rec_JobApplyingStageFiles or
    /// JobApplyingStageEvaluations lists.
    /// </summary>
    public class InvitationResultDataDto
    {
        public JobApplyingStageDetailDto JobApplyingStageDetailDto { get; set; }
        public List<JobApplyingStageFilesDto> JobApplyingStageFilesList { get; set; }
        public List<JobApplyingStageEvaluationDto> JobApplyingStageEvaluationLst { get; set; }
        public string JobName { get; set; }
        public string CandidateName { get; set; }
        public string PersonalInterviewStageName { get; set; }
    }

    /// <summary>
    /// Groups several stage details with one files list and the job and candidate names; both lists
    /// start empty.
    /// </summary>
    public class InterviewDetailslDto
    {
        public List<JobApplyingStageDetailDto> JobApplyingStageDetails { get; set; } = new List<JobApplyingStageDetailDto>();
        public List<JobApplyingStageFilesDto> JobApplyingStageFiles { get; set; } = new List<JobApplyingStageFilesDto>();
        public string JobName { get; set; }
        public string CandidateName { get; set; }
    }

    public class JobOfferDto
    {
        /// <summary>
        /// Nullable, so an offer can carry no code; each JobOfferDetailDto points back through its
        /// own JobOfferCode.
        /// </summary>
        public int? JobOfferCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public int? SerialNumber { get; set; }
        public byte? OfferStatus { get; set; }
        public bool SendEmail { get; set; }
        public string EmailSubject { get; set; }
        public string EmailContent { get; set; }
        public List<JobOfferDetailDto> JobOfferDetails { get; set; } = new List<JobOfferDetailDto>();
    }

    public class JobOfferDetailDto
    {
        public int JobOfferDetailCode { get; set; }
        public int JobOfferCode { get; set; }
        public int JobOfferParameterCode { get; set; }
        public string ParameterValue { get; set; }
    }

    public class CandidateJobOfferDataDto
    {
        public string RecruitJobName { get; set; }
        public string CandidateName { get; set; }
        public string CandidateEmail { get; set; }
        public int MaxSerialNumber { get; set; }
    }

    public class HiringDetailsDto
    {
        public int HirinigDetailCode { get; set; }
        public int ApplyForJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public bool HireResult { get; set; }
        /// <summary>
        /// A nullable code paired with a name string; nothing here keeps the two in step.
        /// </summary>
        public int? RejectHiringCode { get; set; }
        public string RejectHiringName { get; set; }
        public DateTime? HirinigDate { get; set; }
        public string HirinigDateHijri { get; set; }
        public string Note { get; set; }
        public bool SentEmailIsHired { get; set; }
        public List<HiringRequiredFilesDto> Rec_HirinigRequiredFiles { get; set; } = new List<HiringRequiredFilesDto>();
    }

    public class HiringRequiredFilesDto
    {
        public int HirinigRequiredFileCode { get; set; }
        public int HirinigDetailCode { get; set; }
        public int RecruitRequiredFileCode { get; set; }
        public string RequiredFileName { get; set; }
        public string FileName { get; set; }
    }
}
