/*
 * Manages company domain records (list, quick search with paging, lookup, add or edit, and
 * removal) and the interview result workflow for a candidate's job applying stage, all through one
 * shared unit of work. The read side of the interview flow joins the evaluation parameters
 * configured for a personal interview stage with the values recorded for a job applying stage.
 * SaveInterviewResult is the write side: it saves the stage detail and files through the
 * repository, writes attachments to disk, sends emails, then commits. The email step picks a
 * congratulation or regrets template from the result status. On acceptance it can also mail and
 * notify the interviewers responsible for the candidate's current stage. Callers must set LogData
 * before Remove, Save or SaveInterviewResult, because each of these reads it.
 */
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using Models.Recruitment;
using Models.Recruitment.Resource;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using SharedKernel.Recruitment;
using DALTATO.Dapper;
using DALTATO.DateUtilities;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BLL.Recruitment.AppServices;
using System.Net.Mail;
using DAL.Recruitment.IRepositories;
using SharedKernel.BLL;

namespace BLL.Recruitment.AppServices
{
    /// <summary>
    /// Serves both the company domain interface and the interview result interface, and passes the
    /// unit of work to the CommonFunctionsService base constructor.
    /// </summary>
    public class InterviewResultService : CommonFunctionsService, IInterviewResultService, ICompanyDomainService, ILogData
    {
        /// <summary>
        /// Gives access to every repository used here; nothing is persisted until Commit is called
        /// on it.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Set by the caller. Remove and Save copy it into the unit of work, and CheckAndSendEmails
        /// reads its UserCode when notifying interviewers, so it must not be null on that path.
        /// </summary>
        public LogData LogData { get; set; }

        /// <summary>
        /// Converts between entities and DTOs in both directions, including whole PagingResult
        /// objects.
        /// </summary>
        private readonly IMapper _mapper;
        public InterviewResultService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        ///  to get all business areas 
        /// </summary>
        /// <returns>all business areas as a list</returns>
        public IList<CompanyDomainDto> GetAll()
        {
            // An empty table is reported as an error rather than returned as an empty list, so
            // callers must handle the exception.
            var data = _unitOfWork.CompanyDomainRepository.GetAll();
            if (data == null || !data.Any()) throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return _mapper.Map<IList<CompanyDomainDto>>(data);
        }

        /// <summary>
        /// get the list of all business areas with search and paging
        /// </summary>
        /// <param name="search">the search model</param>
        /// <returns>List of business areas</returns>
        public PagingResult<CompanyDomainDto> GetAllSearch(QuickSearchDto search)
        {
            // Starts from an unfiltered queryable so that the filter and paging can still be
            // combined into the query before it runs.
            var data = _unitOfWork.CompanyDomainRepository.GetAllQueryable();

            // The filter applies only when the quick search flag is set and the text is non-empty;
            // a row matches if either its Arabic or its English name contains the text.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                data = data.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }
            // An empty page throws. This includes a page number past the last page, not just a
            // search that matches nothing.
            PagingResult<CompanyDomain> dataPaged = data.ToPagingResult(search.PagingRequest);
            if (dataPaged.Items == null || !dataPaged.Items.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<PagingResult<CompanyDomainDto>>(dataPaged);
        }

        /// <summary>
        /// to get business area by passing the businessArea id 
        /// </summary>
        /// <param name="id">the business are id</param>
        /// <returns>business area</returns>
        public CompanyDomainDto GetById(int id)
        {
            // A missing id throws instead of returning null.
            var data = _unitOfWork.CompanyDomainRepository.GetById(id);
            if (data != null)
                return _mapper.Map<CompanyDomainDto>(data);
            throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        /// <summary>
        /// remove business area from database by id
        /// </summary>
        /// <param name="id">the business are id</param>
        /// <returns>number to affected rows (1 successfully removed)</returns>
        public int Remove(int id)
        {
            // The caller's LogData is handed to the unit of work before any change is tracked, so
            // the commit below runs with it.
            _unitOfWork.LogData = LogData;

            var data = _unitOfWork.CompanyDomainRepository.GetById(id);
            // The usage check runs before the existence check, so a domain that any recruit
            // employee experience refers to is refused with the related-to-jobs message.
            if (IsCompanyDomainExistinJobs(id))
                throw new CustomException(RecruitmentCommonRes.MsgCompanyDomainRelatedToJobs);
            if (data == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            _unitOfWork.CompanyDomainRepository.Remove(data);
            // Returns the row count reported by Commit; per the summary, 1 means the record was
            // removed.
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// save business area to database (add a new business area or update an existing one)
        /// </summary>
        /// <param name="model">the business area model</param>
        /// <returns>number to affected rows</returns>
        public int Save(CompanyDomainDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;

            // The whole DTO is mapped, so on edit every mapped field replaces the stored value.
            var entity = _mapper.Map<CompanyDomainDto, CompanyDomain>(model);
            // An id of 0 means add. Any other id edits that record, and that id overrides whatever
            // code the model carried.
            if (id == 0)
            {

                _unitOfWork.CompanyDomainRepository.Add(entity);
            }
            else
            {
                // Sets the key explicitly so the edited entity and the id passed to Edit cannot
                // disagree.
                entity.CompanyDomainCode = id;
                _unitOfWork.CompanyDomainRepository.Edit(id, entity);
            }
            var affectedRows = _unitOfWork.Commit();
            // Copies the entity's code back into the caller's model after the commit, so after an
            // add the caller sees the code the entity holds.
            model.CompanyDomainCode = entity.CompanyDomainCode;
            return affectedRows;
        }
        /// <summary>
        /// Check if CompanyDomain Exist or not in Jobs
        /// </summary>
        /// <param name="id">Business area Code</param>
        public bool IsCompanyDomainExistinJobs(int id)
        {
            // True as soon as one experience row carries this company domain code. Remove uses
            // this to block deletion.
            return _unitOfWork.RecruitEmployeeRepository.GetRecruitEmployeeExperiances().Any(p => p.CompanyDomainCode == id);
        }

        /// <summary>
        /// Get candidates for interview list with search and paging
        /// </summary>
        /// <param name="search">Candidate Applying Stages Search</param>
        public PagingResult<CandidateApplyingStagesDto> GetCandidatesForInterviewResult(CandidateApplyingStagesSearch search)
        {
            // The search model is mapped to the DTO form the repository expects. Paging is then
            // applied here, and an empty page is returned rather than thrown, unlike GetAllSearch.
            CandidateApplyingStagesSearchDto candidateApplyingStagesSearch = _mapper.Map<CandidateApplyingStagesSearchDto>(search);
            var data = _unitOfWork.CandidateApplyingStagesRepository.GetCandidatesForInterviewResult(candidateApplyingStagesSearch);
            PagingResult<CandidateApplyingStagesModel> dataPaged = data.ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<CandidateApplyingStagesDto>>(dataPaged);
        }

        /// <summary>
        /// Get Job Applying Stage By Id
        /// </summary>
        public JobApplyingStageDetailDto GetJobApplyingStageById(int jobApplyingStageCode)
        {
            // A missing stage throws; GetInvitationResult relies on this and fails as a whole when
            // the stage does not exist.
            JobApplyingStageDetail data = _unitOfWork.CandidateApplyingStagesRepository.GetJobApplyingStageById(jobApplyingStageCode);
            if (data != null)
                return _mapper.Map<JobApplyingStageDetailDto>(data);
            throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        /// <summary>
        /// Get Job Applying Stage Files
        /// </summary>
        public List<JobApplyingStageFilesDto> GetJobApplyingStageFiles(int jobApplyingStageCode)
        {
            // Only a null result throws; an empty list is mapped and returned as empty.
            List<JobApplyingStageFiles> data = _unitOfWork.CandidateApplyingStagesRepository.GetJobApplyingStageFiles(jobApplyingStageCode);
            if (data != null)
                return _mapper.Map<List<JobApplyingStageFilesDto>>(data);
            throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        /// <summary>
        /// Get Invitation Result
        /// </summary>
        public InvitationResultDataDto GetInvitationResult(int jobApplyingStageCode, int userCode, int personalInterviewStageCode, int recruitJobCode)
        {
            // Loads the evaluation parameters attached to the personal interview stage, with null
            // as the first filter, and flattens each one with its choices. The display name
            // follows the current request language.
            List<EvaluationParameterDto> lstEvaluationParameter = _unitOfWork.PersonalInterviewStageRepository.GetEvaluationInterviewStage(null, personalInterviewStageCode).
                                                                   Select(p => new EvaluationParameterDto
                                                                   {
                                                                       EvaluationInterviewStageCode = p.EvaluationInterviewStageCode,
                                                                       MaxValueDegree = p.EvaluationParameterNavigation.MaxValueDegree,
                                                                       EvaluationParameterCode = p.EvaluationParameterCode,
                                                                       ParameterTypeCode = p.EvaluationParameterNavigation.ParameterTypeCode,
                                                                       Name = p.EvaluationParameterNavigation.Name,
                                                                       Arabic_Name = p.EvaluationParameterNavigation.Arabic_Name,
                                                                       ParameterName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.EvaluationParameterNavigation.Arabic_Name : p.EvaluationParameterNavigation.Name,
                                                                       IsActive = p.EvaluationParameterNavigation.IsActive,
                                                                       EvaluationParameterChoice = p.EvaluationParameterNavigation.EvaluationParameterChoices.Select(x => new EvaluationParameterChoiceDto
                                                                       {
                                                                           EvaluationParameterChoiceCode = x.EvaluationParameterChoiceCode,
                                                                           Description = x.Description,
                                                                           IsTrue = x.IsTrue
                                                                       }).ToList()
                                                                   }).ToList();
            // Throws before any further lookup if the job applying stage does not exist.
            JobApplyingStageDetailDto jobApplyingStageDetailDto = GetJobApplyingStageById(jobApplyingStageCode);
            // Produces one row per configured parameter. Its value is the first recorded
            // evaluation with the same EvaluationInterviewStageCode, or the default when none was
            // recorded; for example, parameters 5 and 6 with only 5 evaluated give 6 an empty
            // value. A null MaxValueDegree becomes 0.
            List<JobApplyingStageEvaluationDto> jobApplyingStageEvaluationLst = lstEvaluationParameter.Select(evaluationParameterModel =>
            {
                return new JobApplyingStageEvaluationDto
                {
                    EvaluationInterviewStageCode = evaluationParameterModel.EvaluationInterviewStageCode,
                    ParameterType = evaluationParameterModel.ParameterTypeCode,
                    ParameterName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? evaluationParameterModel.Arabic_Name : evaluationParameterModel.Name,
                    MaxValueDegree = evaluationParameterModel.MaxValueDegree.GetValueOrDefault(),
                    EvaluationParameterChoice = evaluationParameterModel.EvaluationParameterChoice,
                    ParameterValue = jobApplyingStageDetailDto.JobApplyingStageEvaluations.Where(p => p.EvaluationInterviewStageCode == evaluationParameterModel.EvaluationInterviewStageCode).Select(s => s.ParameterValue).FirstOrDefault()
                };
            }).ToList();

            // GetJobApplyingStageFiles also throws on a null file list, so that failure ends this
            // call too.
            return new InvitationResultDataDto()
            {
                JobApplyingStageDetailDto = jobApplyingStageDetailDto,
                JobApplyingStageFilesList = GetJobApplyingStageFiles(jobApplyingStageCode),
                JobName = _unitOfWork.RecruitJobRepository.GetJobName(recruitJobCode),
                CandidateName = _unitOfWork.RecruitEmployeeRepository.GetCandidateName(userCode),
                PersonalInterviewStageName = _unitOfWork.PersonalInterviewStageRepository.GetPersonalInterviewStageName(personalInterviewStageCode),
                JobApplyingStageEvaluationLst = jobApplyingStageEvaluationLst

            };
        }

        /// <summary>
        /// Get Interview Details
        /// </summary>
        public InterviewDetailslDto GetInterviewDetails(int jobApplyingStageCode, int foreignerUserCode, int personalInterviewStageCode, int recruitJobCode)
        {
            // The result object is filled in step by step and returned at the end.
            var model = new InterviewDetailslDto();
            // Loads every detail row for this stage code; each row gets its own evaluation rows
            // below.
            var lstJobApplyingStageDetail = _unitOfWork.CandidateApplyingStagesRepository.GetJobApplyingStageLst(jobApplyingStageCode);
            var lstJobApplyingStageDetailDto = _mapper.Map<List<JobApplyingStageDetailDto>>(lstJobApplyingStageDetail);

            // Uses the same parameter projection as GetInvitationResult, so both views list
            // parameters the same way.
            List<EvaluationParameterDto> lstEvaluationParameter = _unitOfWork.PersonalInterviewStageRepository.GetEvaluationInterviewStage(null, personalInterviewStageCode).
                                                                                Select(p => new EvaluationParameterDto
                                                                                {
                                                                                    EvaluationInterviewStageCode = p.EvaluationInterviewStageCode,
                                                                                    MaxValueDegree = p.EvaluationParameterNavigation.MaxValueDegree,
                                                                                    EvaluationParameterCode = p.EvaluationParameterCode,
                                                                                    ParameterTypeCode = p.EvaluationParameterNavigation.ParameterTypeCode,
                                                                                    Name = p.EvaluationParameterNavigation.Name,
                                                                                    Arabic_Name = p.EvaluationParameterNavigation.Arabic_Name,
                                                                                    ParameterName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.EvaluationParameterNavigation.Arabic_Name : p.EvaluationParameterNavigation.Name,
                                                                                    IsActive = p.EvaluationParameterNavigation.IsActive,
                                                                                    EvaluationParameterChoice = p.EvaluationParameterNavigation.EvaluationParameterChoices.Select(x => new EvaluationParameterChoiceDto
                                                                                    {
                                                                                        EvaluationParameterChoiceCode = x.EvaluationParameterChoiceCode,
                                                                                        Description = x.Description,
                                                                                        IsTrue = x.IsTrue
                                                                                    }).ToList()
                                                                                }).ToList();
            // Each file's content is read from the interview result folder, keyed by the stage
            // code and the file name. This is the same layout SaveInterviewResult uses when it
            // writes attachments.
            model.JobApplyingStageFiles = GetJobApplyingStageFiles(jobApplyingStageCode);
            model.JobApplyingStageFiles.ForEach(jobApplyingStageFile =>
            {
                jobApplyingStageFile.Content = ExtensionMethods.ReadAttachment(ApplicationContext.AppConfiguration.RecruitmentFolderInterviewResult, jobApplyingStageFile.JobApplyingStageCode,
                                        ApplicationContext.AppConfiguration.StringRecruitFileFormatCode, jobApplyingStageFile.FileName);
            });

            // A detail with no recorded evaluations gets an empty list, not a parameter list with
            // blank values. Details that have evaluations get one row per configured parameter,
            // matched as in GetInvitationResult.
            lstJobApplyingStageDetailDto.ForEach(jobApplyingStageDetailModel =>
            {
                List<JobApplyingStageEvaluationDto> jobApplyingStageEvaluationLst = new List<JobApplyingStageEvaluationDto>();
                if (jobApplyingStageDetailModel.JobApplyingStageEvaluations.Count > 0)
                {
                    lstEvaluationParameter.ForEach(evaluationParameterModel =>
                    {
                        jobApplyingStageEvaluationLst.Add(new JobApplyingStageEvaluationDto
                        {
                            EvaluationInterviewStageCode = evaluationParameterModel.EvaluationInterviewStageCode,
                            ParameterType = evaluationParameterModel.ParameterTypeCode,
                            ParameterName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? evaluationParameterModel.Arabic_Name : evaluationParameterModel.Name,
                            ParameterValue = jobApplyingStageDetailModel.JobApplyingStageEvaluations.Where(p => p.EvaluationInterviewStageCode == evaluationParameterModel.EvaluationInterviewStageCode).Select(s => s.ParameterValue).FirstOrDefault(),
                            MaxValueDegree = evaluationParameterModel.MaxValueDegree.GetValueOrDefault(),
                            EvaluationParameterChoice = evaluationParameterModel.EvaluationParameterChoice

                        });
                    });
                }
                // Replaces the mapped evaluations with the rebuilt list, which also carries names,
                // types, maximum degrees and choices.
                jobApplyingStageDetailModel.JobApplyingStageEvaluations = jobApplyingStageEvaluationLst;
                model.JobApplyingStageDetails.Add(jobApplyingStageDetailModel);
            });

            // The candidate is looked up by the foreigner user code, while the job name comes from
            // the recruit job code.
            model.CandidateName = _unitOfWork.RecruitEmployeeRepository.GetCandidateName(foreignerUserCode);
            model.JobName = _unitOfWork.RecruitJobRepository.GetJobName(recruitJobCode);

            return model;
        }

        /// <summary>
        /// Save Invitation Result
        /// </summary>
        /// <param name="model">invitation Result Model</param>
        public void SaveInterviewResult(JobApplyingStageDetailDto model)
        {
            // The detail and its files are mapped separately because the repository takes them as
            // two arguments.
            JobApplyingStageDetail jobApplyingStageDetailModel = _mapper.Map<JobApplyingStageDetail>(model);
            List<JobApplyingStageFiles> rec_JobApplyingStageFilesModel = _mapper.Map<List<JobApplyingStageFiles>>(model.Rec_JobApplyingStageFiles);
            // The repository call stages the changes; they are persisted only by the Commit at the
            // end of this method.
            _unitOfWork.CandidateApplyingStagesRepository.SaveInterviewResult(jobApplyingStageDetailModel, rec_JobApplyingStageFilesModel);

            // Attachments are written only when files were sent. The dictionary is keyed by file
            // name, so two files with the same name make ToDictionary throw before anything is
            // written.
            if (model.Rec_JobApplyingStageFiles != null && model.Rec_JobApplyingStageFiles.Count > 0)
                ExtensionMethods.SaveAttachement(ApplicationContext.AppConfiguration.RecruitmentFolderInterviewResult,
                                     model.JobApplyingStageCode, ApplicationContext.AppConfiguration.StringRecruitFileFormatCode,
                                                     model.Rec_JobApplyingStageFiles.ToDictionary(x => x.FileName, x => x.Content));
            // The emails and attachment writes happen before Commit, so a failing commit does not
            // undo them.
            CheckAndSendEmails(model);
            // Persists the detail, files and anything else tracked during the email step in one
            // commit.
            _unitOfWork.Commit();
        }
        /// <summary>
        /// Send emails to users and foreign user
        /// </summary>
        private bool CheckAndSendEmails(JobApplyingStageDetailDto model)
        {
            // Becomes true only when the candidate email was handed to the mail sender.
            bool isEmailSent = false;
            var connectionString = ApplicationContext.ConnectionManager.BranchConnectionString;
            // Accepted selects the congratulation template; every other status, including pending
            // values, selects the regrets template.
            EmailTemplateCodes emailTemplateCode = model.ResultStatus == (byte)InterviewResultStatus.Accepted ? EmailTemplateCodes.CongratulationMessage : EmailTemplateCodes.RegretsMessage;
            // The general type of the recruit job behind this stage narrows which template level
            // is chosen.
            var generalType = _unitOfWork.JobApplyingStagesRepository.GetGeneralTypeForRecJob(model.JobApplyingStageCode);
            var emailTemplate = _unitOfWork.EmailTemplateLevelRepository.GetEmailTemplate((int)emailTemplateCode, null, generalType);
            // Fills the candidate, stage name and stage position placeholders in the template
            // body.
            var body = GetEmailBodyFields(model, emailTemplate.Body);
            // Only the candidate tied to the result is addressed; invalid addresses are dropped,
            // so the list may be empty.
            var mailingList = GetToMailingList(new List<int> { model.ForeignerUserCode });
            if (mailingList != null && mailingList.Any())

            {
                // A subject supplied on the model wins over the template subject.
                ExtensionMethods.SendMailWithEmbeddedImages(connectionString, mailingList, null, null, null, model.EmailSubject ?? emailTemplate.Subject, body, ApplicationContext.AppConfiguration.EmailFilesInterviewResultFolder);
                isEmailSent = true;
            }

            // Reloads the stage to get the job and candidate codes, then loads the candidate's
            // application for that job.
            var jobApplyingStages = _unitOfWork.JobApplyingStagesRepository.GetJobApplyingStages(model.JobApplyingStageCode);
            var applyForJob = _unitOfWork.ApplyForJobsRepository.GetByAppliedJob(jobApplyingStages.RecruitJobCode, jobApplyingStages.ForeignerUserCode);
            // The interviewer step runs only for an accepted result, and only while the
            // application's PassedStages has no value.
            if (emailTemplateCode == EmailTemplateCodes.CongratulationMessage && !applyForJob.PassedStages.HasValue)
            {
                var personalInterviewStageCode = applyForJob.PersonalInterviewStageCode;
                var foreignerJobStages = _unitOfWork.ApplyForJobsRepository.GetForeignerJobStages(jobApplyingStages.RecruitJobCode, jobApplyingStages.ForeignerUserCode);
                // Finds the candidate's stage row that matches the application's current interview
                // stage; FirstOrDefault returns null when there is no match, and the next line
                // reads from it directly.
                var foreignerJobStage = foreignerJobStages.Where(x => x.PersonalInterviewStageCode == personalInterviewStageCode).FirstOrDefault();
                var personalInterviewStage = _unitOfWork.PersonalInterviewStagesRepository.GetById(foreignerJobStage.PersonalInterviewStageCode);
                // Interviewers are contacted only when the stage needs no invitation and at least
                // one responsible user is listed.
                if (!personalInterviewStage.NeedInvatition && !string.IsNullOrEmpty(foreignerJobStage.UserCodeResponsibleInterview))
                {

                    var recruitModel = _unitOfWork.RecruitJobRepository.GetById(jobApplyingStages.RecruitJobCode);
                    var interviewerTemplateCode = EmailTemplateCodes.RecruitmentUserInterview;
                    var interviewerEmailTemplate = GetEmailTemplateForInterviewStage(recruitModel, jobApplyingStages.ForeignerUserCode, interviewerTemplateCode, personalInterviewStage, foreignerJobStages.Count, foreignerJobStage.StepNumber);
                    // The responsible users are stored as comma-separated codes: "12,15" gives
                    // [12, 15]. An empty or non-numeric entry, as in "12,,15", makes int.Parse
                    // throw.
                    var lstUser = foreignerJobStage.UserCodeResponsibleInterview.Split(',').Select(int.Parse).ToList();

                    var interviewerMailingList = GetToUserMailingList(lstUser);

                    if (interviewerMailingList != null && interviewerMailingList.Any())
                    {
                        // The interviewer mail uses the template built for the interview stage,
                        // not the candidate's template.
                        ExtensionMethods.SendMailWithEmbeddedImages(connectionString, interviewerMailingList, null, null, null, interviewerEmailTemplate.Subject, interviewerEmailTemplate.Body, ApplicationContext.AppConfiguration.EmailFilesRecruitmentUserInterviewFolder);
                        // The link carries the encrypted application code and interview stage code
                        // as query parameters appended to the caller's notification URL.
                        var notificationUrl = model.NotificationUrl + "?SrchApplyForJobCode=" + EncryptUrl(applyForJob.ApplyForJobCode.ToString()) + "&SrchInterviewStageCode=" + EncryptUrl(personalInterviewStageCode.ToString());
                        // The notification goes only to users who received the mail path, and it
                        // is sent as the current LogData user.
                        SendNotificationToUsers(notificationUrl, LogData.UserCode, applyForJob.ApplyForJobCode, personalInterviewStage.PersonalInterviewStageCode, interviewerEmailTemplate, lstUser);
                    }
                }

            }

            return isEmailSent;
        }
        private List<MailAddress> GetToUserMailingList(List<int> lstUser)
        {
            // Users without a valid email address are skipped; the display name comes from the
            // user's Name.
            return _unitOfWork.SecurityUserRepository.GetUsersByIds(lstUser).Where(p => p.Email.IsValidEmailAddress()).Select(user => new MailAddress(user.Email, user.Name)).ToList();
        }

        /// <summary>
        /// Get Email Template For InterviewStage
        /// </summary>
        private EmailTemplate GetEmailTemplateForInterviewStage(RecruitJob recruitModel, int foreignerUserCode, EmailTemplateCodes emailTemplateCode, PersonalInterviewStages personalInterviewStage, int recruitJobStageCount, int stageNumber)
        {
            // The interviewer template is fetched by code alone, without the general type used for
            // the candidate template.
            EmailTemplate emailTemplateModel = _unitOfWork.EmailTemplateLevelRepository.GetEmailTemplate((int)emailTemplateCode);
            var position = _unitOfWork.PositionRepository.GetById(recruitModel.PositionCode);
            var foreignerUser = _unitOfWork.ForeignerUsersRepository.GetForeignerById(foreignerUserCode);

            // Both Arabic and English names are supplied so that the template can use either
            // language.
            InterviewStageFields InterviewStageFields = new InterviewStageFields()
            {
                CandidateName = foreignerUser.Name,
                CandidateNameAr = foreignerUser.Arabic_Name,
                RecruitmentJobNameAr = position.Arabic_Name,
                RecruitmentJobNameEn = position.Name,
                StageNameAr = personalInterviewStage.Arabic_Name,
                StageName = personalInterviewStage.Name,
                StageNumber = stageNumber.ToString(),
                StageCount = recruitJobStageCount.ToString()
            };

            // The parsed body replaces the template's body on the returned object.
            emailTemplateModel.Body = emailTemplateModel.Body.RazorParse(InterviewStageFields);
            return emailTemplateModel;

        }

        /// <summary>
        /// Get Email Body Fields
        /// </summary>
        private string GetEmailBodyFields(JobApplyingStageDetailDto model, string body)
        {
            // Loads the stage row, the candidate, the stage definition and all of the candidate's
            // stages for the job so the stage position can be worked out.
            var jobApplyingStage = _unitOfWork.JobApplyingStagesRepository.GetJobApplyingStages(model.JobApplyingStageCode);
            var foreignerUser = _unitOfWork.ForeignerUsersRepository.GetForeignerById(jobApplyingStage.ForeignerUserCode);
            var personalInterviewStage = _unitOfWork.PersonalInterviewStageRepository.GetById(jobApplyingStage.PersonalInterviewStageCode);
            var foreignerJobStages = _unitOfWork.ApplyForJobsRepository.GetForeignerJobStages(jobApplyingStage.RecruitJobCode, jobApplyingStage.ForeignerUserCode);
            // The step number comes from the candidate's stage row matching this interview stage;
            // when no row matches, FirstOrDefault returns null before StepNumber is read.
            var stageNumber = foreignerJobStages.FirstOrDefault(p => p.PersonalInterviewStageCode == jobApplyingStage.PersonalInterviewStageCode).StepNumber;


            var fields = new RecruitmentEvaluationFields
            {
                CandidateName = foreignerUser.Name,
                CandidateNameAr = foreignerUser.Arabic_Name,
                StageName = personalInterviewStage.Name,
                StageNameAr = personalInterviewStage.Arabic_Name,
                StageNumber = stageNumber.ToString(),
                StageCount = foreignerJobStages.Count.ToString()
            };

            // Fills the placeholders with the values above and returns the result.
            body = body.RazorParse(fields);
            return body;

        }

        /// <summary>
        /// Get To Mailing List
        /// </summary>
        private List<MailAddress> GetToMailingList(List<int> lstForeignerUser)
        {
            // Only candidates whose stored email passes the validity check become recipients,
            // named after the user's Name.
            var foreignerUserLst = _unitOfWork.ForeignerUsersRepository.GetEmailForeignerUser(lstForeignerUser).
                                 Where(p => p.Email.IsValidEmailAddress()).
                                 Select(user => new MailAddress(user.Email, user.Name)).ToList();
            return foreignerUserLst;

        }

    }
}
