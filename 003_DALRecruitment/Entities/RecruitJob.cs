/*
 * Describes one recruitment job posting as an entity keyed by RecruitJobCode. It points at a
 * position, a job category and a work site by code, and holds related stages, questions,
 * applications, offers, branches, answers, offer parameters, countries, educations and
 * nationalities as collections. Each child type defined alongside it carries a RecruitJobCode that
 * points back at the job. Audit columns sit here as plain nullable properties rather than through
 * IAudit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RecruitJob
    {
        [Key]
        public int RecruitJobCode { get; set; }
        /// <summary>
        /// PositionCode is a string, while the category and work site codes are ints.
        /// </summary>
        public string PositionCode { get; set; }
        public int JobCategoryCode { get; set; }
        public int WorkSiteCode { get; set; }
        public int? JobRoleCode { get; set; }
        public int? JobTypeCode { get; set; }
        public int? ContractCode { get; set; }
        public int? GenderCode { get; set; }
        /// <summary>
        /// This byte code has the same type as SecUserGeneralType.GeneralTypeCode and the parameter
        /// of ISecurityUserRepository.GetUsersByGeneralType, so all three can be compared without
        /// casts.
        /// </summary>
        public byte? GeneralTypeCode { get; set; }
        public int? NewEmployeesRequestCode { get; set; }
        public string UserCodeResponsibleEvaluation { get; set; }
        public bool OnlineStatus { get; set; }
        public bool ShowConditionJob { get; set; }
        public DateTime? LastApplayDate { get; set; }
        public int Status { get; set; }
        public bool IsActive { get; set; }
        public string FilePath { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public Position PositionNavigation { get; set; }
        public WorkSite WorkSiteNavigation { get; set; }
        public JobCategory JobCategoryNavigation { get; set; }
        /// <summary>
        /// Each collection starts as an empty HashSet, so children can be added to a newly created
        /// job without a null check.
        /// </summary>
        public ICollection<RecruitJobStages> RecruitJobStages { get; set; } = new HashSet<RecruitJobStages>();
        public ICollection<RecruitJobQuestion> RecruitJobQuestions { get; set; } = new HashSet<RecruitJobQuestion>();
        public ICollection<ApplyForJob> ApplyForJobs { get; set; } = new HashSet<ApplyForJob>();
        public ICollection<JobApplyingStages> JobApplyingStages { get; set; } = new HashSet<JobApplyingStages>();
        public ICollection<JobOffer> JobOffers { get; set; } = new HashSet<JobOffer>();
        public ICollection<RecruitJobBranch> RecruitJobBranchs { get; set; } = new HashSet<RecruitJobBranch>();
        public ICollection<RecruitJobAnswer> RecruitJobAnswers { get; set; } = new HashSet<RecruitJobAnswer>();
        public ICollection<RecruitJobOfferParameter> RecruitJobOfferParameters { get; set; } = new HashSet<RecruitJobOfferParameter>();
        public ICollection<RecruitJobCountry> RecruitJobCountries { get; set; } = new HashSet<RecruitJobCountry>();
        public ICollection<RecruitJobEducation> RecruitJobEducations { get; set; } = new HashSet<RecruitJobEducation>();
        public ICollection<RecruitJobNationality> RecruitJobNationalities { get; set; } = new HashSet<RecruitJobNationality>();
    }
}
