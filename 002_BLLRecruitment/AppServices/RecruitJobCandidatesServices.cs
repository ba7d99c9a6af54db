/*
 * Application service for job applications and candidate evaluation in recruitment. Data comes
 * from repositories on the shared IUnitOfWork. Queries are filtered, projected into DTOs in the
 * current UI language and paged. Writes are staged in the unit of work and saved with Commit.
 * UpdateEvaluationStatus records evaluation results and, for accepted candidates, opens their
 * interview stages. CheckAndSendEmails and SentEmailRecruitEvaluation build template-based emails
 * for candidates and interviewers. Save and Remove copy LogData onto the unit of work before
 * committing, so callers set LogData first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SharedKernel.Global.Entities;
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using Microsoft.EntityFrameworkCore;
using Models.Recruitment;
using SharedKernel.BLL;
using SharedKernel.Global;
using SharedKernel.Recruitment;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Utilities;
using EmailTemplateCodes = DAL.Recruitment.EmailTemplateCodes;
using Resources = Models.Recruitment.Resource;
using DALTATO.DateUtilities;
using Models.Recruitment.Resource;

namespace BLL.Recruitment.AppServices
{
    /// <summary>
    /// Passes the same unit of work to the CommonFunctionsService base, so base-class helpers and
    /// this class work on one set of pending changes.
    /// </summary>
    public class RecruitJobCandidatesServices : CommonFunctionsService, IRecruitJobCandidatesServices, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Holds the Commit result of the last UpdateEvaluationStatus call, because that method
        /// itself returns nothing.
        /// </summary>
        public int OperationResult { get; set; }
        /// <summary>
        /// Copied onto the unit of work by Save and Remove. Its UserCode becomes the sender of
        /// interviewer notifications in CheckAndSendEmails.
        /// </summary>
        public LogData LogData { get; set; }

        public RecruitJobCandidatesServices(IUnitOfWork unitOfWork, IMapper mapper)
            : base(unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }
        /// <summary>
        /// Builds a candidate profile from the repository entity. Each lookup name is taken in
        /// Arabic when the header language is Arabic and in English otherwise. Null navigations
        /// give null names rather than failing.
        /// </summary>
        public RecruitEmployeeDto GetCandidateDetails(int id)
        {
            var entity = _unitOfWork.RecruitEmployeeRepository.GetCandidateDetials(id);

            var result = new RecruitEmployeeDto
            {
                RecruitEmployeeCode = entity.RecruitEmployeeCode,
                ForeignerUserCode= entity.ForeignerUserCode,
                Arabic_Name= entity.ForeignerUserNavigation?.Arabic_Name,
                Name= entity.ForeignerUserNavigation?.Name,
                Email= entity.ForeignerUserNavigation?.Email,
                PhoneNumber= entity.ForeignerUserNavigation?.PhoneNumber,
                PersonalPhoto= entity.ForeignerUserNavigation?.PersonalPhoto,
                IdentityNumber= entity.IdentityNumber,
                BirthDate=entity.BirthDate,
                GenderCode=entity.GenderCode,
                NationalityCode=entity.NationalityCode,
                NationalityName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? entity.NationalityNavigation?.Arabic_Name : entity.NationalityNavigation?.Name,
                CountryName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? entity.CountryNavigation?.Arabic_Name : entity.CountryNavigation?.Name,
                CityName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? entity.CityNavigation?.Arabic_Name : entity.CityNavigation?.Name,
                VisaStatusName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? entity.VisaStatusNavigation?.Arabic_Name : entity.VisaStatusNavigation?.Name,
                MaritalStatusName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? entity.MaritalStatuNavigation?.Arabic_Name : entity.MaritalStatuNavigation?.Name,
                MilitaryStatusName = entity.MilitaryCode == null ? string.Empty : (HeaderDataProperties.CurrentLanguage == Languages.Arabic ? entity.MilitaryNavigation?.Arabic_Name : entity.MilitaryNavigation?.Name),
                DrivingLicenseIssuePlace = entity.DrivingLicenseIssuePlace,
                CVFilePath=entity.CVFilePath,
                MilitaryCode = entity.MilitaryCode,
                MaritalCode = entity.MaritalCode,
                CityCode=entity.CityCode,
                CountryCode=entity.CountryCode,
            };

            return result;
        }
        /// <summary>
        /// Throws the shared "no data" CustomException when the repository returns null or an empty
        /// set, so callers never receive an empty list.
        /// </summary>
        public IList<RecruitJobCandidatesDto> GetAll()
        {
            var entities = _unitOfWork.ApplyForJobsRepository.GetAll();
            if (entities == null || !entities.Any())
            {
                throw new CustomException(Resources.RecruitmentCommonRes.NotExistdata);
            }
            var result = _mapper.Map<IList<RecruitJobCandidatesDto>>(entities);
            return result;
        }
        /// <summary>
        /// Pipeline: submitted applications only, then advanced or quick filters, then the
        /// evaluator restriction, then projection, then paging. The query stays IQueryable until
        /// ToPagingResult, so the filters can run in the database.
        /// </summary>
        public PagingResult<RecruitJobCandidatesDto> GetCandidates(RecruitJobCandidatesSearchDto search)
        {
            var lstEntities = _unitOfWork.ApplyForJobsRepository.GetCandidatesSearch();

            // Unsubmitted applications are always excluded. The job filter applies only when a job
            // code is given.
            lstEntities = search.SrchRecruitJobCode == null ? 
                            lstEntities.Where(p=>p.IsSubmitted==true) : 
                            lstEntities.Where(p => p.RecruitJobCode == search.SrchRecruitJobCode&& p.IsSubmitted == true);
                            

            // Advanced search: each WhereIf adds its condition only when its flag is true.
            if (!search.IsQuickSearch)
            {
                // With a non-zero status, only that status matches. With no status or 0, the
                // second WhereIf keeps only applications whose EvaluationStatus is null, so the
                // default view lists candidates not yet evaluated. The grade range needs both
                // bounds and is inclusive; from 10 to 20 keeps grades 10 through 20. For the
                // to-date, a null SubmissionDate counts as DateTime.MinValue and so passes any
                // upper bound.
                lstEntities = lstEntities
                    .WhereIf(search.SrchEvaluationStatus != null && ((int)search.SrchEvaluationStatus) != 0, p => (int?)p.EvaluationStatus == search.SrchEvaluationStatus)
                    .WhereIf(!(search.SrchEvaluationStatus != null && ((int)search.SrchEvaluationStatus) != 0), p => p.EvaluationStatus == null)
                    .WhereIf(search.SrchKillerQuestion != null, p=>p.killerQuestion==search.SrchKillerQuestion)
                    .WhereIf(search.SrchForeignerUserCode !=null, p=>p.ForeignerUserCode== search.SrchForeignerUserCode)
                    .WhereIf(search.SrchAnswerGradeFrom!=null && search.SrchAnswerGradeTo != null, p => p.TotalGrade >= search.SrchAnswerGradeFrom && p.TotalGrade <= search.SrchAnswerGradeTo)
                    .WhereIf(search.SrchFromDate != null, p => p.SubmissionDate.Value.Date >= search.SrchFromDate.Value.Date)
                    .WhereIf(search.SrchToDate != null, p => (p.SubmissionDate ?? DateTime.MinValue).Date <= search.SrchToDate.Value.Date);
                
                lstEntities = lstEntities.AsQueryable();        
            }
            else if(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // Quick search applaying.
                lstEntities = ApplayQuickSearch(search, lstEntities);
            }

            // UserCodeResponsibleEvaluation is a comma-separated list of user codes. An empty list
            // means anyone may see the candidate. The four tests match the user as a middle,
            // first, last or only entry. For user 5, "3,5,8", "5,8", "3,5" and "5" match, while
            // "15,25" does not, because each test includes the commas.
            lstEntities = lstEntities.Where(p => string.IsNullOrEmpty(p.RecruitJobNavigation.UserCodeResponsibleEvaluation) ||
                                                 p.RecruitJobNavigation.UserCodeResponsibleEvaluation.Contains("," + search.StrUserCode + ",") ||
                                                 p.RecruitJobNavigation.UserCodeResponsibleEvaluation.StartsWith(search.StrUserCode + ",") ||
                                                 p.RecruitJobNavigation.UserCodeResponsibleEvaluation.EndsWith("," + search.StrUserCode) ||
                                                 p.RecruitJobNavigation.UserCodeResponsibleEvaluation == search.StrUserCode);


            // Null grades become 0 and null statuses become NotEvaluated. Country and city come
            // from the first RecruitEmployee record of the applying user. Job and candidate names
            // follow the current header language.
            var candidates = lstEntities.Select(p => new RecruitJobCandidatesDto
            {
                ApplyForJobCode = p.ApplyForJobCode,
                RecruitJobCode = p.RecruitJobCode,
                ForeignerUserCode = p.ForeignerUserCode,
                SubmissionDate = p.SubmissionDate,
                CandidateTotalGrade = p.TotalGrade ?? 0,
                EvaluationStatus = p.EvaluationStatus ?? (byte)EvaluationStatus.NotEvaluated,
                CountryName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? 
                p.ForeignerUserNavigation.RecruitEmployees.Where(x => x.ForeignerUserCode == p.ForeignerUserCode).FirstOrDefault().CountryNavigation.Arabic_Name : 
                p.ForeignerUserNavigation.RecruitEmployees.Where(x => x.ForeignerUserCode == p.ForeignerUserCode).FirstOrDefault().CountryNavigation.Name,
                CityName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? 
                p.ForeignerUserNavigation.RecruitEmployees.Where(x => x.ForeignerUserCode == p.ForeignerUserCode).FirstOrDefault().CityNavigation.Arabic_Name : 
                p.ForeignerUserNavigation.RecruitEmployees.Where(x => x.ForeignerUserCode == p.ForeignerUserCode).FirstOrDefault().CityNavigation.Name,
                JobPositionName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? 
                p.RecruitJobNavigation.PositionNavigation.Arabic_Name : 
                p.RecruitJobNavigation.PositionNavigation.Name,
                CandidateNmae = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? 
                p.ForeignerUserNavigation.Arabic_Name : 
                p.ForeignerUserNavigation.Name,
                GenderCode = p.RecruitJobNavigation.GenderCode.GetValueOrDefault(),
                KillerQuestion = p.killerQuestion,
                JobHaveQuestion=p.HaveQuestion,
                IsInternal= p.IsInternal,
                SendEmailEvalStatus=p.SendEmailEvalStatus
            });

            // Paging runs on the projected query. A page with no items, including a page past the
            // end, is reported as the "no data" exception instead of an empty result.
            var result = candidates.ToPagingResult(search.PagingRequest);

            if (result.Items == null || !result.Items.Any())
            {
                throw new CustomException(Resources.RecruitmentCommonRes.NotExistdata);
            }

            return _mapper.Map<PagingResult<RecruitJobCandidatesDto>>(result);
        }

        /// <summary>
        /// Matches the search text as a substring of either the Arabic or the English position
        /// name, so the result does not depend on the UI language.
        /// </summary>
        private IQueryable<ApplyForJob> ApplayQuickSearch(RecruitJobCandidatesSearchDto search, IQueryable<ApplyForJob> lstEntities)
        {
            lstEntities = lstEntities.Where(p => p.RecruitJobNavigation.PositionNavigation.Arabic_Name.Contains(search.SrchQuickSearch) || p.RecruitJobNavigation.PositionNavigation.Name.Contains(search.SrchQuickSearch));
     
            return lstEntities;
        }

        /// <summary>
        /// An id of 0 adds a new application. Any other id edits that record, with the key forced
        /// to id so the mapped entity cannot point elsewhere. After Commit, the entity's
        /// RecruitJobCode is written back into the caller's model. The return value is the Commit
        /// result.
        /// </summary>
        public int Save(ApplyForJobDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<ApplyForJobDto, ApplyForJob>(model);
            if (id == 0)
            {
                _unitOfWork.ApplyForJobsRepository.Add(entity);
            }
            else
            {
                entity.ApplyForJobCode = id;
                _unitOfWork.ApplyForJobsRepository.Edit(id,entity);
            }
            var result = _unitOfWork.Commit();
            model.RecruitJobCode = entity.RecruitJobCode;
            return result;
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            // A missing id raises the "no data" exception before anything is staged for removal.
            var entity = _unitOfWork.ApplyForJobsRepository.GetById(id) ?? throw new CustomException(Resources.RecruitmentCommonRes.NotExistdata);
            _unitOfWork.ApplyForJobsRepository.Remove(entity);
            return _unitOfWork.Commit();
        }
        /// <summary>
        /// Passes the query through to the job question repository. The result is nullable, so
        /// callers must handle null.
        /// </summary>
        public int? GetMaxTotalGrade(int recruitJobCode)
        {
           return _unitOfWork.RecruitJobQuestionRepository.GetMaxTotalGrade(recruitJobCode);
        }

        /// <summary>
        /// Loads all job stages once and reuses them for every candidate. Each candidate gets the
        /// evaluation date, in both calendars. An accepted candidate is also moved into the job's
        /// first interview stage. All staged changes are saved by one Commit at the end, whose
        /// result goes to OperationResult. Emails for candidates flagged with SendEmailEvalStatus
        /// are sent inside the loop, before that Commit.
        /// </summary>
        public void UpdateEvaluationStatus(List<ApplyForJobDto> lstRecruitJobCandidates, DateTime currentDate, string currentDateHijri, int userCode)
        {
            var recruitJobStages = _unitOfWork.RecruitJobStagesRepository.GetAll();

            lstRecruitJobCandidates.ForEach(applyForJob =>
            {
                // The first interview stage is the job's stage with the lowest StepNumber. A job
                // with no stages gives null, and the acceptance branch below is then skipped.
                var interviewStage = recruitJobStages.Where(p => p.RecruitJobCode == applyForJob.RecruitJobCode)
                .OrderBy(p => p.StepNumber).Select(p => new PersonalInterviewStagesDto
                {
                    PersonalInterviewStageCode = p.PersonalInterviewStageCode,
                    NeedInvatition = p.PersonalInterviewStagesNavigation.NeedInvatition
                }).FirstOrDefault();

                applyForJob.EvaluationDate = currentDate;
                applyForJob.EvaluationDateHijri = currentDateHijri;

                // Only accepted candidates whose job has at least one stage get a current stage, a
                // JobApplyingStages row and per-stage tracking rows. Rejected candidates only get
                // their evaluation data updated.
                if (applyForJob.EvaluationStatus == (byte)EvaluationStatus.Accept && interviewStage != null)
                {
                    applyForJob.PersonalInterviewStageCode = interviewStage.PersonalInterviewStageCode;
                    var jobApplyingStage = new JobApplyingStagesDto
                    {
                        RecruitJobCode = applyForJob.RecruitJobCode,
                        PersonalInterviewStageCode = interviewStage.PersonalInterviewStageCode ?? 0,
                        ForeignerUserCode = applyForJob.ForeignerUserCode,
                        SendInvitation = interviewStage.NeedInvatition,
                    };

                    // When the first stage needs no invitation, a detail row stamped with the
                    // evaluating user and date is attached right away. When an invitation is
                    // needed, the stage is created without details.
                    if (!interviewStage.NeedInvatition)
                    {
                        var jobApplyingDetailsStage = new JobApplyingStageDetailDto()
                        {

                            CreatedBy = userCode,
                            CreationDate = currentDate,
                            CreationDateHijri = currentDateHijri
                        };

                        jobApplyingStage.JobApplyingStageDetails.Add(jobApplyingDetailsStage);
                    }

                    var jobApplyingStageEntity = _mapper.Map<JobApplyingStages>(jobApplyingStage);
                    _unitOfWork.JobApplyingStagesRepository.Add(jobApplyingStageEntity);

                    // Adds one ForeignerJobStage per stage of the job, not only the first. A job
                    // with three stages gives three rows, each with its step number and
                    // responsible interviewers.
                    recruitJobStages.Where(p => p.RecruitJobCode == applyForJob.RecruitJobCode).ToList()
                        .ForEach(interviewStage =>
                        {
                            var foreignerJobStage = new ForeignerJobStage
                            {
                                ForeignerUserCode = applyForJob.ForeignerUserCode,
                                RecruitJobCode = applyForJob.RecruitJobCode,
                                PersonalInterviewStageCode = interviewStage.PersonalInterviewStagesNavigation.PersonalInterviewStageCode,
                                StepNumber = interviewStage.StepNumber,
                                UserCodeResponsibleInterview = interviewStage.UserCodeResponsibleInterview
                            };

                            _unitOfWork.ForeignerJobStagesRepository.Add(foreignerJobStage);
                        });
                }

                // The DTO, now carrying the evaluation dates and possibly the stage code, is
                // mapped back to an entity. The repository then applies the status update with the
                // same date, Hijri date and user.
                var applyForJobEntity = _mapper.Map<ApplyForJob>(applyForJob);
                _unitOfWork.ApplyForJobsRepository.UpdateEvaluationStatus(applyForJobEntity, currentDate, currentDateHijri, userCode);
                if (applyForJob.SendEmailEvalStatus)
                {
                    CheckAndSendEmails(applyForJob);
                }
            });

            OperationResult = _unitOfWork.Commit();
        }

        /// <summary>
        /// Picks the accepted or rejected template by evaluation status and emails the candidate.
        /// For an accepted candidate whose step-1 stage names responsible interviewers and needs no
        /// invitation, it also emails those interviewers and sends them a notification.
        /// </summary>
        private void CheckAndSendEmails(ApplyForJobDto applyForJob)
        {
            var connectionString = ApplicationContext.ConnectionManager.BranchConnectionString;

            var emailTemplateCode = applyForJob.EvaluationStatus == (byte)EvaluationStatus.Accept
                ? EmailTemplateCodes.CandidateEvaluationAccepted
                : EmailTemplateCodes.CandidateEvaluationRejected;

            var recruitJobCode = applyForJob.RecruitJobCode;

            var recruitJobStages = _unitOfWork.RecruitJobStagesRepository.GetRecruitJobStagesByJobCode(recruitJobCode);
            // Uses the stage with StepNumber 1 exactly, not the lowest step number. If no stage
            // has step 1, no interview stage is loaded.
            var initialRecruitJobStage = recruitJobStages.Where(x => x.StepNumber == 1).FirstOrDefault();
            var perInterviewStage = initialRecruitJobStage == null ? null :
                _unitOfWork.PersonalInterviewStagesRepository.GetById(initialRecruitJobStage.PersonalInterviewStageCode);
            // The candidate template is resolved by code and the application's GeneralTypeCode.
            var emailTemplate = _unitOfWork.EmailTemplateLevelRepository.GetEmailTemplate((int)emailTemplateCode, generalTypeCode: applyForJob.GeneralTypeCode);

            // The attachment path is the evaluation folder plus the application code, formatted
            // with the configured format string. A missing code formats as 0.
            var fileUrl = Path.Combine(ApplicationContext.AppConfiguration.EmailFilesRecruitmentEvaluationFolder,
                applyForJob.ApplyForJobCode.GetValueOrDefault().ToString(ApplicationContext.AppConfiguration.StringRecruitFileFormatCode));

            //Send Email to Candidate
            var emailBody = GetEmailBodyFields(applyForJob.ForeignerUserCode , emailTemplate.Body);
            var toMailingList = GetToMailingList(new List<int> { applyForJob.ForeignerUserCode });
            // Mail goes out only when the lookup returns at least one address, so a candidate
            // without an email gets nothing and no error.
            if (toMailingList != null && toMailingList.Any())
            {
                connectionString.SendMailWithEmbeddedImages(toMailingList, null, null, null, emailTemplate.Subject, emailBody, fileUrl);
            }

            if (emailTemplateCode == EmailTemplateCodes.CandidateEvaluationAccepted &&
                !string.IsNullOrEmpty(initialRecruitJobStage?.UserCodeResponsibleInterview) && !perInterviewStage.NeedInvatition)
            {
                var recruitModel = _unitOfWork.RecruitJobRepository.GetById(recruitJobCode);
                var emailTemplateUserCandidateRecruitmentCode = EmailTemplateCodes.UserCandidateRecruitment;
                // The template is filled for the step-1 stage, with the total stage count taken
                // from this job's stages.
                var interviewStageTemplate = GetEmailTemplateForInterviewStage(recruitModel, applyForJob.ForeignerUserCode, emailTemplateUserCandidateRecruitmentCode, perInterviewStage, recruitJobStages.Count);

                // Splits the comma-separated interviewer codes, so "4,7" becomes [4, 7]. Each
                // entry must parse as an int.
                var lstUsers = initialRecruitJobStage.UserCodeResponsibleInterview.Split(',')
                   .Select(int.Parse).ToList();

                var toUserMailingList = GetToUserMailingList(lstUsers);
                if (toUserMailingList != null && toUserMailingList.Any())
                {
                    connectionString.SendMailWithEmbeddedImages(toUserMailingList, null, null, null, interviewStageTemplate.Subject, interviewStageTemplate.Body, fileUrl);
                    // The application code and stage code are encrypted separately and added as
                    // query parameters to the caller-supplied notification URL.
                    var url = applyForJob.NotificationUrl + "?SrchApplyForJobCode=" +
                              EncryptUrl(applyForJob.ApplyForJobCode.GetValueOrDefault().ToString()) + "&SrchInterviewStageCode=" +
                              EncryptUrl(perInterviewStage.PersonalInterviewStageCode.ToString());
                    SendNotificationToUsers(url, LogData.UserCode, applyForJob.ApplyForJobCode.GetValueOrDefault(), perInterviewStage.PersonalInterviewStageCode, interviewStageTemplate, lstUsers);
                }
            }
        }

        /// <summary>
        /// Fills the interviewer template with candidate and position names in both languages, plus
        /// stage data. StageNumber is fixed at "1" because it is only called for the initial stage.
        /// StageCount is the given count, so 3 gives "3".
        /// </summary>
        private EmailTemplate GetEmailTemplateForInterviewStage(RecruitJob recruitModel, int foreignerUserCode, EmailTemplateCodes emailTemplateCode, PersonalInterviewStages personalInterviewStage, int recruitJobStageCount)
        {

            var emailTemplate = _unitOfWork.EmailTemplateLevelRepository.GetEmailTemplate((int)emailTemplateCode);
            var position = _unitOfWork.PositionRepository.GetById(recruitModel.PositionCode);
            var foreignerUser = _unitOfWork.ForeignerUsersRepository.GetForeignerById(foreignerUserCode);

            var emailTemplateFields = new InterviewStageFields
            {
              CandidateName = foreignerUser.Name,
              CandidateNameAr = foreignerUser.Arabic_Name,
              RecruitmentJobNameEn = position.Name,
              RecruitmentJobNameAr = position.Arabic_Name,
              StageNameAr = personalInterviewStage.Arabic_Name,
              StageName = personalInterviewStage.Name,
              StageNumber = "1",
              StageCount = recruitJobStageCount.ToString()
            };

            // The template entity's own Body is overwritten with the rendered text, and that
            // object is returned.
            emailTemplate.Body = emailTemplate.Body.RazorParse(emailTemplateFields);

            return emailTemplate;
        }

        /// <summary>
        /// Builds addresses from each security user's Email and Name, giving one address per user
        /// the repository returns.
        /// </summary>
        private List<System.Net.Mail.MailAddress> GetToUserMailingList(List<int> lstUser)
        {
            return _unitOfWork.SecurityUserRepository.GetUsersByIds(lstUser).Select(user =>
                new System.Net.Mail.MailAddress(user.Email, user.Name))
                .ToList();
        }
        /// <summary>
        /// Same as GetToUserMailingList, but for the foreign candidate users found by the given
        /// codes.
        /// </summary>
        private List<System.Net.Mail.MailAddress> GetToMailingList(List<int> lstForeignerUser)
        {
            return _unitOfWork.ForeignerUsersRepository.GetEmailForeignerUser(lstForeignerUser).Select(user =>
                new System.Net.Mail.MailAddress(user.Email, user.Name))
                .ToList();
        }

        /// <summary>
        /// Renders the template body with the candidate's English and Arabic names. Only these two
        /// fields are available to the template.
        /// </summary>
        private string GetEmailBodyFields(int foreignerUserCode, string body)
        {
            var foreignerUser = _unitOfWork.ForeignerUsersRepository.GetForeignerById(foreignerUserCode);

            var emailTemplateFields = new RecruitmentEvaluationFields
            {
              CandidateName = foreignerUser.Name,
              CandidateNameAr = foreignerUser.Arabic_Name
            };

            body = body.RazorParse(emailTemplateFields);

            return body;
        }

        /// <summary>
        /// Selects applications whose code is in the list. The list holds nullable ints to match
        /// the entity key type. An empty list gives an empty result.
        /// </summary>
        public List<ApplyForJobDto> GetApplyForJobListByCodes(List<int?> applyForJobCodes)
        {
            var applyForJobLst = _unitOfWork.ApplyForJobsRepository.GetAll().Where(p => applyForJobCodes.Contains(p.ApplyForJobCode)).ToList();
            return _mapper.Map<List<ApplyForJob>, List<ApplyForJobDto>>(applyForJobLst);
        }

        public IList<RecruitJobQuestionWithNavDto> GetLstRecruitJobQuestion(int recruitJobCode)
        {
            // The list is materialized first, and each question's template is loaded through the
            // answer repository. The projection below then reads the template navigation, its type
            // and its multi-choice answers in memory.
            var lst = _unitOfWork.RecruitJobQuestionRepository.GetLstRecruitJobQuestion(recruitJobCode).ToList();
            lst.ForEach(x=>_unitOfWork.RecruitJobAnswerRepository.LoadQuestionTemplate(x));

            return lst.Select(p => new RecruitJobQuestionWithNavDto
            {
                RecruitJobQuestionCode = p.RecruitJobQuestionCode,
                QuestionDescription = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.QuestionTemplateNavigation.QuestionDescription_Arabic :
                p.QuestionTemplateNavigation.QuestionDescription,
                QuestionDescription_Arabic = p.QuestionTemplateNavigation.QuestionDescription_Arabic,
                QuestionKind = p.QuestionTemplateNavigation.QuestionKind,
                QuestionGrade = p.QuestionGrade,
                QuestionTypeCode = p.QuestionTemplateNavigation.QuestionTypeCode,
                IsMandatoryQuestion = p.IsMandatoryQuestion,
                QuestionTemplateCode=p.QuestionTemplateNavigation.QuestionTemplateCode,
                QuestionTypeName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ?
                p.QuestionTemplateNavigation.QuestionTypeNavigation.Arabic_Name :
                p.QuestionTemplateNavigation.QuestionTypeNavigation.Name,
                QuestionTemplate = new QuestionTemplateDto()
                {
                    QuestionDescription = p.QuestionTemplateNavigation.QuestionDescription,
                   QuestionKind = p.QuestionTemplateNavigation.QuestionKind,
                   QuestionTemplateCode=p.QuestionTemplateCode,
                    LstMultiChoiceAnswerModel= p.QuestionTemplateNavigation.MultiChoiceAnswers.Select(k => new MultiChoiceAnswerDto
                    {
                        AnswerDescription = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? k.AnswerDescription_Arabic :
                    k.AnswerDescription,
                        AnswerDescription_Arabic = k.AnswerDescription_Arabic,
                        MultiChoiceAnswerCode = k.MultiChoiceAnswerCode,
                        IsTrue=k.IsTrue
                    }).ToList()
                }
            }).ToList();
        }
        /// <summary>
        /// Maps the candidate's answers for the given job to DTOs.
        /// </summary>
        public List<RecruitJobAnswerDto> GetLstRecruitJobAnswer(int foreignerUserCode, int recruitJobCode)
        {
            var lst = _unitOfWork.RecruitJobAnswerRepository.GetLstRecruitJobAnswer(foreignerUserCode, recruitJobCode);
            return _mapper.Map<List<RecruitJobAnswer>, List<RecruitJobAnswerDto>>(lst);
        }
        public string GetJobName(int id)
        {
            return _unitOfWork.RecruitJobRepository.GetJobName(id);
        }

        public string GetCandidateName(int foreignerUserCode)
        {
            return _unitOfWork.RecruitEmployeeRepository.GetCandidateName(foreignerUserCode);
        }

        /// <summary>
        /// Sends the evaluation email for one application without changing its evaluation. The
        /// SendEmailEvalStatus flag is set to true before the mail is built. Commit runs last,
        /// after the send attempt.
        /// </summary>
        public void SentEmailRecruitEvaluation(int foreignerUserCode, int applyForJobCode, byte? generalTypeCode, int evaluationStatus)
        {
            var emailBody = string.Empty;

            var connectionString = ApplicationContext.ConnectionManager.BranchConnectionString;

            _unitOfWork.ApplyForJobsRepository.UpdateCandidateSendEmailEvalStatus(applyForJobCode, true);

            // Statuses other than Accept, including NotEvaluated, select the rejected template.
            var emailTemplateCode = evaluationStatus == (byte)EvaluationStatus.Accept
                ? DAL.Recruitment.EmailTemplateCodes.CandidateEvaluationAccepted
                : DAL.Recruitment.EmailTemplateCodes.CandidateEvaluationRejected; 

            var emailTemplate = _unitOfWork.EmailTemplateLevelRepository.GetEmailTemplate((int)emailTemplateCode, generalTypeCode: generalTypeCode);

            emailBody = GetEmailBodyFields(foreignerUserCode, emailTemplate.Body);

            var toMailingList = GetToMailingList(new List<int> { foreignerUserCode});

            // Uses the same folder and code format as CheckAndSendEmails, so both paths attach the
            // file for a given application.
            var fileUrl = Path.Combine(ApplicationContext.AppConfiguration.EmailFilesRecruitmentEvaluationFolder,
                applyForJobCode.ToString(ApplicationContext.AppConfiguration.StringRecruitFileFormatCode));

            if (toMailingList != null && toMailingList.Any())
            {
                connectionString.SendMailWithEmbeddedImages(toMailingList, null, null, null, emailTemplate.Subject, emailBody, fileUrl);
            }
            _unitOfWork.Commit();
        }
    }
}
