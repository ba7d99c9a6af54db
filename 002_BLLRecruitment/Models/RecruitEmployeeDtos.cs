/*
 * Property-only classes describing a candidate profile and its child records (contacts,
 * references, experience, education, skills, training, certificates), plus search, listing and
 * update shapes for users and client branches; none has logic. Each child record points back to
 * its profile through RecruitEmployeeCode, and the profile carries a ForeignerUserCode. Lookups
 * are mostly held as a nullable code beside a name string, and nothing here keeps each pair in
 * step.
 */
using System;
using System.Collections.Generic;
using SharedKernel.Global.Dto;

namespace Models.Recruitment
{
    public class RecruitEmployeeDto
    {
        public int RecruitEmployeeCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        /// <summary>
        /// PersonalPhoto is a string, the same type used on ForeignerUserDto, so the photo travels
        /// as text, not bytes.
        /// </summary>
        public string PersonalPhoto { get; set; }
        public string IdentityNumber { get; set; }
        public DateTime? BirthDate { get; set; }
        /// <summary>
        /// Every lookup code here is nullable, so a profile can leave it unset; the name string
        /// beside it is filled separately.
        /// </summary>
        public int? GenderCode { get; set; }
        public int? NationalityCode { get; set; }
        public string NationalityName { get; set; }
        public int? CountryCode { get; set; }
        public string CountryName { get; set; }
        public int? CityCode { get; set; }
        public string CityName { get; set; }
        public int? VisaStatusCode { get; set; }
        public string VisaStatusName { get; set; }
        public int? MaritalCode { get; set; }
        public string MaritalStatusName { get; set; }
        public int? MilitaryCode { get; set; }
        public string MilitaryStatusName { get; set; }
        public string DrivingLicenseIssuePlace { get; set; }
        /// <summary>
        /// Files are referenced by path strings only; unlike the interview file classes, no bytes
        /// are carried here.
        /// </summary>
        public string CVFilePath { get; set; }
        public CreateModifyDto Audit { get; set; }
    }

    public class RecruitEmployeeContactDto
    {
        public int RecruitEmployeeContactCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public int ContactTypeCode { get; set; }
        public string ContactTypeName { get; set; }
        public string ContactValue { get; set; }
        /// <summary>
        /// IsDefault is a plain bool per contact; nothing here limits how many contacts carry true.
        /// </summary>
        public bool IsDefault { get; set; }
    }

    public class RecruitEmployeeReferenceDto
    {
        public int RecruitEmployeeReferenceCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public string ReferenceName { get; set; }
        public string PhoneNumber { get; set; }
        public string JobDescription { get; set; }
        public string Email { get; set; }
    }

    public class RecruitEmployeeExperianceDto
    {
        public int RecruitEmployeeExperianceCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public string PositionName { get; set; }
        public string CompanyDomainName { get; set; }
        public string CompanyName { get; set; }
        public string JobDescription { get; set; }
        public int? CompanySizeCode { get; set; }
        public string CompanySize { get; set; }
        /// <summary>
        /// TillNow sits beside a nullable ToDate; nothing in this class clears one when the other
        /// is set.
        /// </summary>
        public bool TillNow { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }

    public class RecruitEmployeeEducationDto
    {
        public int RecruitEmployeeEducationCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public string FacultyName { get; set; }
        public string EducationStatusName { get; set; }
        public string CountryName { get; set; }
        public string GradeName { get; set; }
        public DateTime? GraduationDate { get; set; }
        public string Description { get; set; }
        public bool TillNow { get; set; }
        public string CertificateFilePath { get; set; }
    }

    public class RecruitEmployeeSkillDto
    {
        public int RecruitEmployeeSkillCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public int? SkillLevelCode { get; set; }
        public string SkillLevelName { get; set; }
        public string SkillName { get; set; }
    }

    public class RecruitEmployeeTrainingDto
    {
        public int RecruitEmployeeTrainingCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public string TrainingCompanyName { get; set; }
        public string TrainingAddress { get; set; }
        /// <summary>
        /// Hours are nullable, so a missing count stays distinct from 0.
        /// </summary>
        public int? TrainingHours { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string CertificateFilePath { get; set; }
    }

    public class RecruitEmployeeCertificateDto
    {
        public int RecruitEmployeeCertificateCode { get; set; }
        public int RecruitEmployeeCode { get; set; }
        public string CertificateName { get; set; }
        public bool TillNow { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string CertificateFilePath { get; set; }
    }

    /// <summary>
    /// Adds nullable filters to the quick-search fields; SrchRecruitResponsibleInterview and
    /// SrchIsActive are int? rather than bool?, so either can be left unset.
    /// </summary>
    public class SecurityUserSearchDto : QuickSearchDto
    {
        public int? SrchRecruitResponsibleInterview { get; set; }
        public string SrchUserName { get; set; }
        public string SrchDivitionCode { get; set; }
        public int? SrchUserTypeCode { get; set; }
        public int? SrchIsActive { get; set; }
    }

    public class ResponsibleForEvaluationStagesDto
    {
        public int SecurityUserCode { get; set; }
        public string UserName { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public bool RecruitResponsibleInterview { get; set; }
        public string SecurityGroupName { get; set; }
    }

    /// <summary>
    /// Carries one user code and one bool per instance, with lower-camel property names, unlike the
    /// rest of this file.
    /// </summary>
    public class ResponsibleForEvaluationStagesPutDto
    {
        public int userCode { get; set; }
        public bool isChecked { get; set; }
    }

    public class SecurityUserClientBranchDto
    {
        public int BranchId { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        /// <summary>
        /// BranchId has the same name and type as the field on RecruitJobBranchDto.
        /// </summary>
        public bool IsSelectInRecruitJob { get; set; }
    }
}
