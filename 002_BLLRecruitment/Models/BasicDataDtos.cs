/*
 * Transfer shapes for recruitment lookup and setup data: job types, roles, categories, positions,
 * company domains and sizes, rejection reasons, endorsements, required files, terms, job offer
 * parameters and evaluation parameters. Most carry audit data as one nested CreateModifyDto, which
 * RecruitmentProfile converts to the entity's Audit, or to flat columns for terms. EndorsementDto,
 * JobOfferParameterDto and EvaluationParameterDto carry the four audit members flat instead.
 */
using System;
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace Models.Recruitment
{
    public class JobTypeDto
    {
        public int JobTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
        public CreateModifyDto Audit { get; set; }
    }

    public class JobRoleDto
    {
        public int JobRoleCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
        public CreateModifyDto Audit { get; set; }
    }

    public class JobCategoryDto
    {
        public int JobCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
        public CreateModifyDto Audit { get; set; }
    }

    /// <summary>
    /// Position codes are strings, unlike the int codes of the other lookups, and CVBankService
    /// compares SrchPositionCode against such codes. JobCategoryName is a display value, and
    /// RecruitmentProfile declares no map for this DTO.
    /// </summary>
    public class PositionDto
    {
        public string PositionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? JobCategoryCode { get; set; }
        public string JobCategoryName { get; set; }
    }

    public class CompanyDomainDto
    {
        public int CompanyDomainCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public CreateModifyDto Audit { get; set; }
    }

    /// <summary>
    /// A size band given as a FromSize to ToSize range; either end may be null.
    /// </summary>
    public class CompanySizeDto
    {
        public int CompanySizeCode { get; set; }
        public int? FromSize { get; set; }
        public int? ToSize { get; set; }
        public CreateModifyDto Audit { get; set; }
    }

    public class ReasonsRejectHiringDto
    {
        public int RejectHiringCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public CreateModifyDto Audit { get; set; }
    }

    public class EndorsementDto
    {
        public int EndorsementCode { get; set; }
        public string Endorsement { get; set; }
        public string Arabic_Endorsement { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }

    /// <summary>
    /// Unlike most codes here, RecruitRequiredFileCode is nullable. Content holds the file bytes
    /// and FileName their name.
    /// </summary>
    public class RecruitRequiredFilesDto
    {
        public int? RecruitRequiredFileCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public byte[] Content { get; set; }
        public int ClientCode { get; set; }
        public int BranchId { get; set; }
        public CreateModifyDto Audit { get; set; }
    }

    /// <summary>
    /// RecruitmentProfile maps the nested Audit to the entity's flat CreatedBy, CreationDate,
    /// ModifiedBy and ModificationDate. The row seeded at startup has IsRecruitment set and empty
    /// texts.
    /// </summary>
    public class TermAndConditionDto
    {
        public int? TermsAndConditionsId { get; set; }
        public string TermsAndConditions { get; set; }
        public string Arabic_TermsAndConditions { get; set; }
        public bool IsRecruitment { get; set; }
        public bool SaveWithRedisplayForAllUser { get; set; }
        public CreateModifyDto Audit { get; set; }
    }

    public class JobOfferParameterGroupDto
    {
        public int JobOfferParameterGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public CreateModifyDto Audit { get; set; }
    }

    /// <summary>
    /// JobOfferParameterGroupCode ties the parameter to a JobOfferParameterGroupDto row;
    /// ParameterType and OrderNo are plain ints.
    /// </summary>
    public class JobOfferParameterDto
    {
        public int? JobOfferParameterCode { get; set; }
        public int JobOfferParameterGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int ParameterType { get; set; }
        public int OrderNo { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }

    /// <summary>
    /// Pairs a group code with the PagingRequest used for paging.
    /// </summary>
    public class SearchSortingJobOfferParameterGroup
    {
        public int jobOfferParameterGroupCode { get; set; }
        public PagingRequest PagingRequest { get; set; }
    }

    /// <summary>
    /// Mapped only from ParameterType; the seeded rows are code 1 Degree and code 2 Choices.
    /// </summary>
    public class ParameterTypeDto
    {
        public int ParameterTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    /// <summary>
    /// EvaluationParameterChoice starts as an empty list, so it is never null on a new DTO. It is
    /// filled from the entity's EvaluationParameterChoices and ignored when mapping back.
    /// MaxValueDegree is optional.
    /// </summary>
    public class EvaluationParameterDto
    {
        public int EvaluationParameterCode { get; set; }
        public int EvaluationInterviewStageCode { get; set; }
        public int ParameterTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string ParameterName { get; set; }
        public int? MaxValueDegree { get; set; }
        public bool IsActive { get; set; }
        public List<EvaluationParameterChoiceDto> EvaluationParameterChoice { get; set; } = new List<EvaluationParameterChoiceDto>();
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }

    public class EvaluationParameterChoiceDto
    {
        public int EvaluationParameterChoiceCode { get; set; }
        public int EvaluationParameterCode { get; set; }
        public string Description { get; set; }
        public bool IsTrue { get; set; }
    }
}
