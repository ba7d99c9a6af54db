/*
 * Returns the sections of a recruit employee's profile (contacts, references, experience,
 * education, skills, trainings, certificates) as DTO lists, and handles editing and password reset
 * for foreigner users. Each section getter reads the employee's rows from
 * RecruitEmployeeDataRepository and projects them into DTOs by hand. Lookup names are picked from
 * Arabic_Name or Name according to HeaderDataProperties.CurrentLanguage. The write methods copy
 * the LogData property onto the unit of work before staging changes and return Commit's value.
 * Password reset emails the new password and stores the hashed value only after the send succeeds.
 */
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DAL.Recruitment.ApplicationContext;
using SharedKernel.Recruitment;
using SharedKernel.BLL;
using Models.Recruitment;
using Models.Recruitment.Resource;
using System.Collections.Generic;
using System.Transactions;
using DALTATO.Exceptions;
using System.Net.Mail;
using System.Linq;
using DAL.Recruitment.Entities;

namespace BLL.Recruitment.AppServices
{
    public class RecruitEmployeeDataService : CommonFunctionsService, IRecruitEmployeeDataService, ILogData
    {
        private readonly IUnitOfWork unitOfWork;
        private readonly IMapper mapper;

        /// <summary>
        /// Must be set by the caller before EditForeignerUser or ForgotPassword, which copy it onto
        /// the unit of work.
        /// </summary>
        public LogData LogData { get; set; }

        public RecruitEmployeeDataService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork)
        {
            this.unitOfWork = unitOfWork;
            this.mapper = mapper;
        }

        #region RecruitEmployeeContact

        public List<RecruitEmployeeContactDto> GetRecruitEmployeeContacts(int employeeCode)
        {
            // The contact type name follows the request language: Arabic gives the lookup's
            // Arabic_Name, and any other language gives its Name. The type code is returned
            // alongside it.
            var lst = unitOfWork.RecruitEmployeeDataRepository.GetRecruitEmployeeContacts(employeeCode).Select(p => new RecruitEmployeeContactDto
            {
                RecruitEmployeeContactCode = p.RecruitEmployeeContactCode,
                RecruitEmployeeCode = p.RecruitEmployeeCode,
                ContactTypeName = HeaderDataProperties.CurrentLanguage == Languages.Arabic
                                ? p.ContactTypeNavigation.Arabic_Name
                                : p.ContactTypeNavigation.Name,
                ContactValue = p.ContactValue,
                IsDefault = p.IsDefault,
                ContactTypeCode = p.ContactTypeCode
            }).ToList();

            // An employee with no contacts gets an exception, not an empty list. Every section
            // getter below follows the same rule.
            if (lst == null || !lst.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return lst;
        }

        #endregion

        #region RecruitEmployeeReference

        public List<RecruitEmployeeReferenceDto> GetRecruitEmployeeReferences(int employeeCode)
        {
            var lst = unitOfWork.RecruitEmployeeDataRepository.GetRecruitEmployeeReferences(employeeCode).Select(p => new RecruitEmployeeReferenceDto
            {
                RecruitEmployeeReferenceCode = p.RecruitEmployeeReferenceCode,
                RecruitEmployeeCode = p.RecruitEmployeeCode,
                ReferenceName = p.ReferenceName,
                PhoneNumber = p.PhoneNumber,
                JobDescription = p.JobDescription,
                Email = p.Email
            }).ToList();

            if (lst == null || !lst.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return lst;
        }

        #endregion

        #region RecruitEmployeeExperiance
        
        public List<RecruitEmployeeExperianceDto> GetRecruitEmployeeExperiances(int employeeCode)
        {
            // Position and company domain names are localized like the other lookups. CompanySize
            // is built as text from the size lookup's bounds. For example, FromSize 10 and ToSize
            // 50 give " From 10 To 50" in English (note the leading space), and the same bounds
            // between Arabic connecting words otherwise.
            var lst = unitOfWork.RecruitEmployeeDataRepository.GetRecruitEmployeeExperiances(employeeCode).Select(p => new RecruitEmployeeExperianceDto
            {
                RecruitEmployeeExperianceCode = p.RecruitEmployeeExperianceCode,
                RecruitEmployeeCode = p.RecruitEmployeeCode,

                PositionName = HeaderDataProperties.CurrentLanguage == Languages.Arabic
                           ? p.PositionCodeNavigation.Arabic_Name
                           : p.PositionCodeNavigation.Name,
                CompanyDomainName = HeaderDataProperties.CurrentLanguage == Languages.Arabic
                            ? p.CompanyDomainCodeNavigation.Arabic_Name
                            : p.CompanyDomainCodeNavigation.Name,

                CompanyName = p.CompanyName,
                JobDescription = p.JobDescription,
                CompanySizeCode=p.CompanySizeCode,
                CompanySize= HeaderDataProperties.CurrentLanguage == Languages.Arabic
                            ? " من "+p.CompanySizeCodeNavigation.FromSize+ " الى "+ p.CompanySizeCodeNavigation.ToSize
                            : " From " + p.CompanySizeCodeNavigation.FromSize + " To " + p.CompanySizeCodeNavigation.ToSize,
                TillNow = p.TillNow,
                FromDate = p.FromDate,
                ToDate = p.ToDate,
            }).ToList();

            if (lst == null || !lst.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return lst;
        }

        #endregion

        #region RecruitEmployeeEducation
        
        public List<RecruitEmployeeEducationDto> GetRecruitEmployeeEducations(int employeeCode)
        {
            // Three lookups are localized here: education status, country and grade. Dates,
            // description, TillNow and the certificate path are copied as stored.
            var lst = unitOfWork.RecruitEmployeeDataRepository.GetRecruitEmployeeEducations(employeeCode).Select(p => new RecruitEmployeeEducationDto
            {
                RecruitEmployeeEducationCode = p.RecruitEmployeeEducationCode,
                RecruitEmployeeCode = p.RecruitEmployeeCode,
                FacultyName = p.FacultyName,
                EducationStatusName = HeaderDataProperties.CurrentLanguage == Languages.Arabic
                                    ? p.EducationStatusNavigation.Arabic_Name
                                    : p.EducationStatusNavigation.Name,
                CountryName = HeaderDataProperties.CurrentLanguage == Languages.Arabic
                                    ? p.CountryNavigation.Arabic_Name
                                    : p.CountryNavigation.Name,
                GradeName = HeaderDataProperties.CurrentLanguage == Languages.Arabic
                                    ? p.GradeNavigation.Arabic_Name
                                    : p.GradeNavigation.Name,

                GraduationDate = p.GraduationDate,
                Description = p.Description,
                TillNow = p.TillNow,
                CertificateFilePath = p.CertificateFilePath
            }).ToList();

            if (lst == null || !lst.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return lst;
        }

        #endregion

        #region RecruitEmployeeSkill
        
        public List<RecruitEmployeeSkillDto> GetRecruitEmployeeSkills(int employeeCode)
        {
            // Both the skill level code and its localized name (from Rec_SkillLevel) are returned.
            // The skill name itself is free text and is not localized.
            var lst = unitOfWork.RecruitEmployeeDataRepository.GetRecruitEmployeeSkills(employeeCode).Select(p => new RecruitEmployeeSkillDto
            {
                RecruitEmployeeSkillCode = p.RecruitEmployeeSkillCode,
                RecruitEmployeeCode = p.RecruitEmployeeCode,
                SkillLevelCode = p.SkillLevelCode,
                SkillLevelName = HeaderDataProperties.CurrentLanguage == Languages.Arabic
                                    ? p.Rec_SkillLevel.Arabic_Name
                                    : p.Rec_SkillLevel.Name,
                SkillName = p.SkillName
            }).ToList();

            if (lst == null || !lst.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return lst;
        }

        #endregion


        #region RecruitEmployeeTraining
        
        public List<RecruitEmployeeTrainingDto> GetRecruitEmployeeTrainings(int employeeCode)
        {
            // Trainings have no lookups, so there is no language switch. All fields are copied as
            // stored.
            var lst = unitOfWork.RecruitEmployeeDataRepository.GetRecruitEmployeeTrainings(employeeCode).Select(p => new RecruitEmployeeTrainingDto
            {
                RecruitEmployeeTrainingCode = p.RecruitEmployeeTrainingCode,
                RecruitEmployeeCode = p.RecruitEmployeeCode,
                TrainingCompanyName = p.TrainingCompanyName,
                TrainingAddress = p.TrainingAddress,
                TrainingHours = p.TrainingHours,
                FromDate = p.FromDate,
                ToDate = p.ToDate,
                CertificateFilePath = p.CertificateFilePath
            }).ToList();

            if (lst == null || !lst.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return lst;
        }

        #endregion

        #region RecruitEmployeeCertificate
        
        public List<RecruitEmployeeCertificateDto> GetRecruitEmployeeCertificates(int employeeCode)
        {
            // Certificates are also copied without localization. TillNow is carried beside
            // FromDate and ToDate.
            var lst = unitOfWork.RecruitEmployeeDataRepository.GetRecruitEmployeeCertificates(employeeCode).Select(p => new RecruitEmployeeCertificateDto
            {
                RecruitEmployeeCertificateCode = p.RecruitEmployeeCertificateCode,
                RecruitEmployeeCode = p.RecruitEmployeeCode,
                CertificateName = p.CertificateName,
                TillNow = p.TillNow,
                FromDate = p.FromDate,
                ToDate = p.ToDate,
                CertificateFilePath = p.CertificateFilePath
            }).ToList();

            if (lst == null || !lst.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return lst;
        }

        #endregion

        #region Save Update foreingUser
        /// <summary>
        /// The id argument overwrites the model's ForeignerUserCode before mapping. This changes
        /// the caller's model, and the edited record is the one named by id. With the default 0,
        /// the entity carries key 0.
        /// </summary>
        public int EditForeignerUser(ForeignerUserDto model, int id = 0)
        {
            unitOfWork.LogData = LogData;
            model.ForeignerUserCode = id;

            var foreignerUser = mapper.Map<DAL.Recruitment.Entities.ForeignerUser>(model);
            unitOfWork.ForeignerUsersRepository.Edit(foreignerUser);
            return unitOfWork.Commit();
        }

        public int ForgotPassword(ForeignerUserResetPasswordDto model)
        {
            unitOfWork.LogData = LogData;
            var foreignerUserCode = model.ForeignerUserCode;

            // An unknown code throws the invalid user-name-or-email message before anything else
            // happens.
            var foreignerUser = unitOfWork.ForeignerUsersRepository.GetForeignerById(foreignerUserCode) ?? throw new CustomException(RecruitmentCommonRes.MsgInvalidUserNameOrEmail);
            // The plain password is put on the entity because GetEmailBodyFields reads
            // foreignerUser.Password into the email body.
            foreignerUser.Password = model.PasswordPlain;
            var emailSend = false;
            var connectionString = ConnectionManager.BranchConnectionString;
            // The template fetched here supplies the Subject and the Body for the reset mail.
            var emailTemplateResetPassword = unitOfWork.EmailTemplateLevelRepository.GetEmailTemplate(342, default, default);

            var mailsForeignerUser = GetToMailingForeignerUser(new List<int> { foreignerUserCode });

            // If the user has no address that passes IsValidEmailAddress, no mail is attempted.
            // emailSend then stays false and the method throws below.
            if (mailsForeignerUser != null && mailsForeignerUser.Count > 0)
            {
                var emailBody = GetEmailBodyFields(foreignerUser, emailTemplateResetPassword);
                // Sends through the branch connection string to the collected addresses, with the
                // rendered body and the configured email files folder. The boolean result decides
                // whether the new password is stored.
                emailSend = connectionString.SendMailWithEmbeddedImages(mailsForeignerUser, null, null, null, emailTemplateResetPassword.Subject, emailBody, AppConfiguration.EmailFilesFolder);
            }

            // The hashed password is stored only after the mail reports success. A failed send
            // throws before Commit runs, so nothing staged here is committed.
            if (emailSend)
            {
                unitOfWork.ForeignerUsersRepository.ForgotPassword(foreignerUserCode, model.PasswordHashed);
            }
            else
            {
                throw new CustomException(RecruitmentCommonRes.MsgErrorWhileSendEmail);
            }

            return unitOfWork.Commit();
        }

        private List<MailAddress> GetToMailingForeignerUser(List<int> lstForeignerUser)
        {
            // Keeps only users whose Email passes IsValidEmailAddress and wraps each one as a
            // MailAddress with Name as the display name. An empty list comes back when none
            // qualify.
            return unitOfWork.ForeignerUsersRepository.GetEmailForeignerUser(lstForeignerUser).Where(p => p.Email.IsValidEmailAddress())
                .Select(user => new MailAddress(user.Email, user.Name)).ToList();
        }

        private string GetEmailBodyFields(ForeignerUser foreignerUser, EmailTemplate emailTemplate)
        {
            var emailFields = new ResetPasswordFieldsDto
            {
                CandidateName = foreignerUser.Name,
                CandidateNameAr = foreignerUser.Arabic_Name,
                Password = foreignerUser.Password
            };

            // The body is rendered by RazorParse against the fields object and written back into
            // emailTemplate.Body. The passed template instance is therefore changed, not only
            // returned.
            emailTemplate.Body = emailTemplate.Body.RazorParse(emailFields);

            return emailTemplate.Body;
        }

        #endregion
    }
}
