/*
 * Runs the recruitment steps after a candidate applies: interview invitations, job offers and
 * hiring. Each public method reads or stages changes through the shared _unitOfWork repositories,
 * and the writing methods persist them with _unitOfWork.Commit(). Read methods project entities
 * into DTOs, picking Arabic_Name or Name from HeaderDataProperties.CurrentLanguage. Sending an
 * invitation, sending a stage to managers, and saving a positive hiring result also send emails.
 * The candidate's emails and the managers' emails and notifications are built from stored
 * templates, which are filled in with RazorParse where needed. The Rec_ManagerScheduleinterviews
 * config parameter decides whether an invitation depends on an interview slot chosen by a manager.
 */
using AutoMapper;
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using DAL.Recruitment.Models;
using Microsoft.EntityFrameworkCore;
using Models.Recruitment;
using Models.Recruitment._Common;
using Models.Recruitment.Resource;
using SharedKernel.BLL;
using SharedKernel.Global;
using SharedKernel.Global._Common;
using SharedKernel.Global.Helper;
using SharedKernel.Global.Models;
using SharedKernel.Recruitment;
using DALTATO.Dapper;
using DALTATO.DateUtilities;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Transactions;
using BLL.Recruitment._IAppServices;

namespace BLL.Recruitment.AppServices
{
    public partial class CandidateInvitationService : CommonFunctionsService, ICandidateInvitationService, ILogData
    {
        /// <summary>
        /// Used by every method and also handed to the base class, so the base helpers and this
        /// class work on the same unit of work and its pending changes.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// LogData for add Log 
        /// </summary>
        public LogData LogData { get; set; }
        /// <summary>
        /// Converts between DTOs and entities; GetAll and GetAllSearch also pass their already
        /// projected results through it.
        /// </summary>
        private readonly IMapper _mapper;


        public CandidateInvitationService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Builds invitation candidates from GetCandidatesForInvitation with the names in the
        /// current language. A null TestResult becomes 0, and a job with no GenderCode gives 0.
        /// Mapping the projected sequence to IList enumerates it, so the query runs at the return.
        /// </summary>
        public IList<JobApplyingStagesDto> GetAll()
        {
            var list = _unitOfWork.JobApplyingStagesRepository.GetCandidatesForInvitation().Select(p => new JobApplyingStagesDto
            {
                JobApplyingStageCode = p.JobApplyingStageCode,
                RecruitJobCode = p.RecruitJobCode,
                ForeignerUserCode = p.ForeignerUserCode,
                PersonalInterviewStageCode = p.PersonalInterviewStageCode,
                TestResult = p.TestResult ?? 0,
                JobPositionName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.RecruitJobNavigation.PositionNavigation.Arabic_Name : p.RecruitJobNavigation.PositionNavigation.Name,
                CandidateNmae = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.ForeignerUserNavigation.Arabic_Name : p.ForeignerUserNavigation.Name,
                GenderCode = p.RecruitJobNavigation.GenderCode.GetValueOrDefault(),
                CountryName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.RecruitJobNavigation.WorkSiteNavigation.CountryNavigation.Arabic_Name : p.RecruitJobNavigation.WorkSiteNavigation.CountryNavigation.Name,
                CityName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.RecruitJobNavigation.WorkSiteNavigation.CityNavigation.Arabic_Name : p.RecruitJobNavigation.WorkSiteNavigation.CityNavigation.Name,
                PersonalInterviewStageName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.PersonalInterviewStagesNavigation.Arabic_Name : p.PersonalInterviewStagesNavigation.Name
            });
            return _mapper.Map<IList<JobApplyingStagesDto>>(list);
        }

        /// <summary>
        /// Returns one page of interview-result candidates, filtered by the search fields. It also
        /// works out two per-row flags that drive the invitation and send-to-manager actions, and
        /// it throws when the page is empty.
        /// </summary>
        public PagingResult<JobApplyingStagesDto> GetAllSearch(CandidateApplyingStagesSearch search)
        {
            var query = _unitOfWork.JobApplyingStagesRepository.GetCandidatesForInterviewResultQueryable();
            // Convert.ToBoolean turns a null value into false and throws FormatException on text
            // that is not a boolean. This flag later changes how SendInvitation is computed for
            // each row.
            var ManagerScheduleinterviews = Convert.ToBoolean(_unitOfWork.ConfigParameterRepository.GetConfigParameterValueByKey(ConfigParametersKeys.Rec_ManagerScheduleinterviews));
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // Keeps stages whose candidate's Arabic or non-Arabic name contains the
                // quick-search text. The search is skipped when quick search is off or the text is
                // empty.
                query = query
                    .WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                        p=>p.ForeignerUserNavigation.Arabic_Name.Contains(search.SrchQuickSearch) ||
                           p.ForeignerUserNavigation.Name.Contains(search.SrchQuickSearch)
                ).AsQueryable();
            }
            // A null RecruitJobCode or stage code in the search means that field does not filter.
            // The invitation filter also keeps any stage whose latest detail (highest
            // JobApplyingStageDetailCode) has HasAnotherInterview == 1. For example, with
            // SrchInvetationSent = false, a stage already invited but with a pending extra
            // interview still appears.
            query = query.Where(p=>p.RecruitJobCode == search.SrchRecruitJobCode || search.SrchRecruitJobCode == null)
                         .Where(p=>p.SendInvetation == search.SrchInvetationSent
                             || p.JobApplyingStageDetails.OrderByDescending(x=>x.JobApplyingStageDetailCode).FirstOrDefault().HasAnotherInterview == 1)
                         .Where(p=>p.PersonalInterviewStageCode == search.SrchPersonalInterviewStagesCode || search.SrchPersonalInterviewStagesCode == null);

            // SendToManger is true when the stage has been invited or has a pending extra
            // interview, and has not yet been sent to a manager. When manager scheduling is on,
            // SendInvitation also needs at least one InterviewSchedule row. For example, an
            // invited stage with zero schedules gives false when the flag is on and true when it
            // is off. GenderCode comes from the candidate's RecruitEmployees row.
            var result = query.Select(p => new JobApplyingStagesDto
            {
                JobApplyingStageCode = p.JobApplyingStageCode,
                RecruitJobCode = p.RecruitJobCode,
                ForeignerUserCode = p.ForeignerUserCode,
                PersonalInterviewStageCode = p.PersonalInterviewStageCode,
                TestResult = p.TestResult ?? 0,
                SendToManger = ((p.SendInvetation || p.JobApplyingStageDetails.OrderByDescending(x => x.JobApplyingStageDetailCode).FirstOrDefault().HasAnotherInterview == 1) 
                              && !p.SendToManger),
                SendInvitation = ManagerScheduleinterviews
                    ? (p.SendInvetation || p.JobApplyingStageDetails.OrderByDescending(x => x.JobApplyingStageDetailCode).FirstOrDefault().HasAnotherInterview == 1) && (p.InterviewScheduleNavigation != null) && p.InterviewScheduleNavigation.Count > 0
                    : (p.SendInvetation || p.JobApplyingStageDetails.OrderByDescending(x => x.JobApplyingStageDetailCode).FirstOrDefault().HasAnotherInterview == 1),
                JobPositionName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.RecruitJobNavigation.PositionNavigation.Arabic_Name : p.RecruitJobNavigation.PositionNavigation.Name,
                CandidateNmae = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.ForeignerUserNavigation.Arabic_Name : p.ForeignerUserNavigation.Name,
                GenderCode = (int)p.ForeignerUserNavigation.RecruitEmployees.Where(x=>x.ForeignerUserCode == p.ForeignerUserCode).FirstOrDefault().GenderCode,
                CountryName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.RecruitJobNavigation.WorkSiteNavigation.CountryNavigation.Arabic_Name : p.RecruitJobNavigation.WorkSiteNavigation.CountryNavigation.Name,
                CityName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.RecruitJobNavigation.WorkSiteNavigation.CityNavigation.Arabic_Name : p.RecruitJobNavigation.WorkSiteNavigation.CityNavigation.Name,
                PersonalInterviewStageName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.PersonalInterviewStagesNavigation.Arabic_Name : p.PersonalInterviewStagesNavigation.Name
            }).ToPagingResult(search.PagingRequest);

            // An empty page raises NotExistdata instead of returning an empty result, so callers
            // must handle the exception.
            if(result.Items==null || !result.Items.Any())
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }

            return _mapper.Map<PagingResult<JobApplyingStagesDto>>(result);
        }
        public JobApplyingStagesDto GetById(int id)
        {
            // Returns whatever the repository gives for the id; no existence check is made here.
            var jobApplyingStage = _unitOfWork.JobApplyingStagesRepository.GetJobApplyingStages(id);
            return _mapper.Map<JobApplyingStagesDto>(jobApplyingStage);
        }

        /// <summary>
        /// Deletes a job applying stage and returns the value of Commit. It throws NotExistdata
        /// when the id is unknown.
        /// </summary>
        public int Remove(int id)
        {
            // Puts the caller's LogData on the unit of work before Commit, so the commit has this
            // request's log context.
            _unitOfWork.LogData = LogData;

            var jobApplyingStage = _unitOfWork.JobApplyingStagesRepository.GetJobApplyingStages(id);
            if (jobApplyingStage == null)
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }

            _unitOfWork.JobApplyingStagesRepository.Remove(jobApplyingStage);

            return _unitOfWork.Commit();
        }

        /// <summary>
        /// An id of 0 adds a new stage. Any other id edits the existing one with its key forced to
        /// id, so a key carried inside the DTO is ignored.
        /// </summary>
        public int Save(JobApplyingStagesDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;

            var jobApplyingStageModel = _mapper.Map<JobApplyingStagesDto, JobApplyingStages>(model);
            if (id == 0)
            {
                _unitOfWork.JobApplyingStagesRepository.Add(jobApplyingStageModel);
            }
            else
            {
                jobApplyingStageModel.JobApplyingStageCode = id;

                _unitOfWork.JobApplyingStagesRepository.Edit(id, jobApplyingStageModel);
            }

            int result = _unitOfWork.Commit();
            // After Commit, RecruitJobCode is written back into the caller's DTO, so the caller
            // sees the value that was persisted.
            model.RecruitJobCode = jobApplyingStageModel.RecruitJobCode;

            return result;
        }

        /// <summary>
        /// Builds an unsaved draft invitation. The subject and body come from the stage's stored
        /// template, and the creation date and its Hijri form come from the client's time. It also
        /// lists the stage's existing interview slots for the caller to choose from. userCode is
        /// stored as ForeignerUserCode.
        /// </summary>
        public JobApplyingStageDetailDto GetSendInvitation(int jobApplyingStageCode, int personalInterviewStageCode, int userCode, DateTime clientDateTime)
        {
            // Get Stage Data
            var personalInterviewStage = _unitOfWork.PersonalInterviewStagesRepository.GetById(personalInterviewStageCode);
            // The stage is mapped to PersonalInterviewStagesDto so that its Subject and Body are
            // read through the mapper's configuration.
            var result = _mapper.Map<PersonalInterviewStagesDto>(personalInterviewStage);

            // These slots are later picked by InterviewScheduleCode in PostSendInvitation when
            // manager scheduling is on.
            List<InterviewSchedule> interviewSchedules = _unitOfWork.InterviewScheduleRepository.GetInterviewSchedule(jobApplyingStageCode);

            var JobApplyingStageDetail = new JobApplyingStageDetailDto
            {
                EmailSubject = result.Subject,
                EmailContent = result.Body,
                JobApplyingStageCode = jobApplyingStageCode,
                PersonalInterviewStageCode = personalInterviewStageCode,
                ForeignerUserCode = userCode,
                CreationDate = clientDateTime,
                CreationDateHijri = DateTimeUtilities.ConvertDateToHijri(clientDateTime),
                InterviewScheduleList = interviewSchedules.Select(x=> new InterviewScheduleDto {
                    InterviewScheduleCode = x.InterviewScheduleCode,
                    JobApplyingStageCode = x.JobApplyingStageCode,
                    Date = x.Date,
                    FromTime = x.FromTime,
                    ToTime = x.ToTime
                }).ToList()
            };

            return JobApplyingStageDetail;
        }

        /// <summary>
        /// Saves an invitation detail, optionally emails the candidate and the responsible
        /// managers, and commits last. Because the emails go out before Commit, an exception while
        /// sending leaves the staged changes uncommitted.
        /// </summary>
        public void PostSendInvitation(JobApplyingStageDetailDto model)
        {
            if (Convert.ToBoolean(_unitOfWork.ConfigParameterRepository.GetConfigParameterValueByKey(ConfigParametersKeys.Rec_ManagerScheduleinterviews)))
            {
                // In manager-scheduling mode, the chosen slot supplies the invitation date, its
                // Hijri form and the time range, overriding whatever the DTO carried. A missing
                // InterviewScheduleCode becomes 0 through GetValueOrDefault.
                var interviewSchedule = _unitOfWork.InterviewScheduleRepository.GetInterviewScheduleById(model.InterviewScheduleCode.GetValueOrDefault());

                model.InvitationDate = interviewSchedule.Date;
                model.InvitationDateHijri = SharedKernel.Global.Helper.DateUtilities.ConvertDateToHijri(interviewSchedule.Date);
                model.FromTime = interviewSchedule.FromTime;
                model.ToTime = interviewSchedule.ToTime;

                // Marks the chosen slot as selected in the same unit of work, so it is committed
                // together with the invitation detail.
                _unitOfWork.InterviewScheduleRepository.UpdateScheduleSelected(model.InterviewScheduleCode.GetValueOrDefault());
            }
            
            // The DTO is mapped only after the schedule values are copied in, so the saved detail
            // holds the slot's date and times.
            var jobApplyingStageDetailModel = _mapper.Map<JobApplyingStageDetail>(model);
            _unitOfWork.ApplyForJobsRepository.UpdateJobApplyingStage(jobApplyingStageDetailModel);

            // A null SentByEmail counts as false, so no email is sent.
            if (model.SentByEmail.GetValueOrDefault())
            {
                CheckAndSendEmailsForSendInvitation(model);
            }
            // One Commit persists the slot selection, the stage detail update and any changes
            // staged during email building.
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Sends the invitation to the candidate and, when the application's current stage names
        /// responsible users, a rendered notice and a notification to those users. It rebuilds the
        /// candidate body through GetEmailBodyFields, which also overwrites model.EmailContent.
        /// </summary>
        private void CheckAndSendEmailsForSendInvitation(JobApplyingStageDetailDto model)
        {
            #region Send FengerUser Via Email
            List<int> lstToUser = new List<int>() { model.ForeignerUserCode };
            // Nothing is sent to the candidate when no address is found; the manager part below
            // still runs.
            List<MailAddress> mailingList = GetToForeignerMailingList(lstToUser);
            if (mailingList != null && mailingList.Any())
            {
                List<MailAddress> lstCC = new List<MailAddress>();
                if (!string.IsNullOrEmpty(model.EmailCC))
                {
                    // Only a single CC address is supported. The MailAddress constructor throws on
                    // a malformed EmailCC.
                    lstCC.Add(new MailAddress(model.EmailCC));
                }
                string emailBody = GetEmailBodyFields(model);
                ApplicationContext.ConnectionManager.BranchConnectionString.SendMailWithEmbeddedImages(mailingList,
                    null, lstCC,
                    null, model.EmailSubject, emailBody, ApplicationContext.AppConfiguration.EmailFilesFolder);
            }
            #endregion

            #region Send Manager Via Email
            var jobApplyingStageModel = _unitOfWork.JobApplyingStagesRepository.GetJobApplyingStages(model.JobApplyingStageCode);
            var applyForJobModel = _unitOfWork.ApplyForJobsRepository.GetByAppliedJob(jobApplyingStageModel.RecruitJobCode, jobApplyingStageModel.ForeignerUserCode);
            // The application's current stage code selects which of the candidate's job stages
            // gives the responsible users and the step number.
            int? personalInterviewStageCode = applyForJobModel.PersonalInterviewStageCode;
            var foreignerJobStages = _unitOfWork.ApplyForJobsRepository.GetForeignerJobStages(jobApplyingStageModel.RecruitJobCode, jobApplyingStageModel.ForeignerUserCode);
            // The current stage must be among the candidate's job stages, because FirstOrDefault
            // returns null otherwise and the next line reads it.
            var foreignerJobStage = foreignerJobStages.Where(x => x.PersonalInterviewStageCode == personalInterviewStageCode).FirstOrDefault();
            var personalInterviewStage = _unitOfWork.PersonalInterviewStagesRepository.GetById(foreignerJobStage.PersonalInterviewStageCode);
            if (!string.IsNullOrEmpty(foreignerJobStage.UserCodeResponsibleInterview))
            {
                var recruit = _unitOfWork.RecruitJobRepository.GetById(jobApplyingStageModel.RecruitJobCode);
                var emailTemplateCode = EmailTemplateCodes.Rec_NotificationScheduleinterviews;
                // foreignerJobStages.Count and the stage's StepNumber fill the "stage N of M"
                // fields. For example, the second of four stages passes 4 and 2.
                var Template = GetEmailTemplateForInterviewStage(recruit, jobApplyingStageModel.ForeignerUserCode, emailTemplateCode, personalInterviewStage, foreignerJobStages.Count, foreignerJobStage.StepNumber);


                // UserCodeResponsibleInterview holds comma-separated user codes, so "12,40"
                // becomes [12, 40]. A blank or non-numeric entry makes int.Parse throw.
                var lstToManageUser = foreignerJobStage.UserCodeResponsibleInterview.Split(',').Select(int.Parse).ToList();

                List<MailAddress> managersMailingList = GetToUserMailingList(lstToManageUser);
                if (managersMailingList != null && managersMailingList.Any())
                {
                    ApplicationContext.ConnectionManager.BranchConnectionString.SendMailWithEmbeddedImages(managersMailingList,
                    null, null, null, Template.Subject, Template.Body, ApplicationContext.AppConfiguration.EmailFilesFolder);

                    // Appends encrypted query values to the caller's NotificationUrl, so
                    // "/Stage/Index" becomes
                    // "/Stage/Index?SrchApplyForJobCode=…&SrchInterviewStageCode=…". A null stage
                    // code is encrypted as an empty string.
                    string notificationUrl = model.NotificationUrl + "?SrchApplyForJobCode=" + EncryptUrl(applyForJobModel.ApplyForJobCode.ToString())
                        + "&SrchInterviewStageCode=" + EncryptUrl(personalInterviewStageCode.ToString());

                    // The notification is sent as LogData.UserCode, so LogData must be set before
                    // this runs.
                    SendNotificationToUsers(notificationUrl, LogData.UserCode, applyForJobModel.ApplyForJobCode, personalInterviewStage.PersonalInterviewStageCode, Template, lstToManageUser);
                }
            }
            #endregion
        }

        /// <summary>
        /// Unlike GetCandidatesForHire, an empty result here throws NotExistdata instead of
        /// returning an empty page.
        /// </summary>
        public PagingResult<RecruitJobCandidatesDto> GetCandidatesForJobOffer(RecruitJobCandidatesSearchDto search)
        {
            var result = _unitOfWork.ApplyForJobsRepository.GetCandidatesForJobOffer(search);

            if (result.Items == null || !result.Items.Any())
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }

            return result;
        }

        public List<JobOfferDto> GetJobOffer(int recruitJobCode, int foreignerUserCode)
        {
            var list = _unitOfWork.ApplyForJobsRepository.GetJobOffer(recruitJobCode, foreignerUserCode);

            return _mapper.Map<List<JobOfferDto>>(list);
        }

        /// <summary>
        /// Throws NotExistdata when no offer has this code.
        /// </summary>
        public JobOfferDto GetOfferDetailsById(int jobOfferCode)
        {
            var entity = _unitOfWork.ApplyForJobsRepository.GetOfferDetailsById(jobOfferCode);
            if (entity == null) 
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<JobOfferDto>(entity);
        }

        /// <summary>
        /// Gathers the job name, the candidate's name in the current language, the email and the
        /// current maximum serial number for a new offer form. The employee row and its
        /// ForeignerUserNavigation must exist.
        /// </summary>
        public CandidateJobOfferDataDto GetCandidateJobOfferData(int recruitJobCode, int foreignerUserCode)
        {
            string recruitJobName = _unitOfWork.RecruitJobRepository.GetJobName(recruitJobCode);
            var employee = _unitOfWork.RecruitEmployeeRepository.GetCandidateNameAndEmail(foreignerUserCode);
            int maxSerialNumber = _unitOfWork.ApplyForJobsRepository.GetMaxSerialNumber(foreignerUserCode, recruitJobCode);

            var result = new CandidateJobOfferDataDto
            {
                RecruitJobName = recruitJobName,
                CandidateName = HeaderDataProperties.CurrentLanguage == Languages.Arabic 
                    ? employee.ForeignerUserNavigation.Arabic_Name : employee.ForeignerUserNavigation.Name,
                CandidateEmail = employee.ForeignerUserNavigation.Email,
                MaxSerialNumber = maxSerialNumber
            };

            return result;
        }

        /// <summary>
        /// Lists the offer parameters set up for a job. The parameter's OrderNo is exposed as
        /// StepNumber.
        /// </summary>
        public List<RecruitJobOfferParameterDto> GetJobOfferParameters(int recruitJobCode)
        {
            var list = _unitOfWork.ApplyForJobsRepository.GetJobOfferParameters(recruitJobCode);

            var result = list.Select(p => new RecruitJobOfferParameterDto()
            {
                Name = p.JobOfferParameterNavigation.Name,
                Arabic_Name = p.JobOfferParameterNavigation.Arabic_Name,
                ParameterType = p.JobOfferParameterNavigation.ParameterType,
                StepNumber = p.JobOfferParameterNavigation.OrderNo,
                JobOfferParameterCode = p.JobOfferParameterCode
            }).ToList();

            return result;
        }

        /// <summary>
        /// SerialNumber is always replaced by the repository's current maximum for this candidate
        /// and job, including on edits, so any client-supplied value is ignored. A JobOfferCode
        /// with a value means edit; a null one means add.
        /// </summary>
        public int SaveJobOffer(JobOfferDto model)
        {
            model.SerialNumber = _unitOfWork.ApplyForJobsRepository.GetMaxSerialNumber(model.ForeignerUserCode, model.RecruitJobCode);
            var entity = _mapper.Map<JobOffer>(model);
            if (model.JobOfferCode.HasValue)
            {
                _unitOfWork.ApplyForJobsRepository.EditJobOffer(entity);
            }
            else
            {
                _unitOfWork.ApplyForJobsRepository.AddJobOffer(entity);
            }
            int result = _unitOfWork.Commit();
            // Copies the key back after Commit, so a newly added offer's code reaches the caller.
            model.JobOfferCode = entity.JobOfferCode;

            return result;
        }

        public int UpdateJobOfferSendEmail(JobOfferDto model)
        {
            var entity = _mapper.Map<JobOffer>(model);
            _unitOfWork.ApplyForJobsRepository.UpdateJobOfferSendEmail(entity);

            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Sets the offer to Cancel and commits; no other status is checked first.
        /// </summary>
        public int CancelJobOffer(int jobOfferCode)
        {
            var entity = _unitOfWork.ApplyForJobsRepository.GetOfferDetailsById(jobOfferCode);
            entity.OfferStatus = (byte)OfferStatus.Cancel;

            _unitOfWork.ApplyForJobsRepository.JobOfferChangeStatus(entity);

            return _unitOfWork.Commit();
        }

        public int GetMaxJobOfferCode(int recruitJobCode, int foreignerUserCode)
        {
            return _unitOfWork.ApplyForJobsRepository.GetMaxJobOfferCode(recruitJobCode, foreignerUserCode);
        }

        /// <summary>
        /// An empty result is replaced by a new, empty PagingResult instead of throwing.
        /// </summary>
        public PagingResult<RecruitJobCandidatesDto> GetCandidatesForHire(RecruitJobCandidatesSearchDto search)
        {
            var result = _unitOfWork.ApplyForJobsRepository.GetCandidatesForHire(search);
            
            if (result.Items == null || !result.Items.Any())
            {
                return new PagingResult<RecruitJobCandidatesDto> {};
            }

            return result;
        }

        public ApplyForJobDto GetByAppliedJob(int recruitJobCode, int foreignerUserCode)
        {
            var entity = _unitOfWork.ApplyForJobsRepository.GetByAppliedJob(recruitJobCode, foreignerUserCode);

            return _mapper.Map<ApplyForJobDto>(entity);
        }

        public HiringDetailsDto GetHiringDetails(int applyForJobCode)
        {
            // Returns the first hiring detail for the application, or null when there is none. The
            // reject reason and each required file's name are shown in the current language.
            return _unitOfWork.ApplyForJobsRepository.GetHiringDetails(applyForJobCode).Select(p => new HiringDetailsDto
            {
                ApplyForJobCode = p.ApplyForJobCode,
                HireResult = p.HireResult,
                RejectHiringCode = p.RejectHiringCode,
                HirinigDate = p.HirinigDate,
                HirinigDateHijri = p.HirinigDateHijri,
                RejectHiringName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.ReasonsRejectHiringNavigation.Arabic_Name : p.ReasonsRejectHiringNavigation.Name,
                Note = p.Note,
                Rec_HirinigRequiredFiles = p.HirinigRequiredFiles.Select(x => new HiringRequiredFilesDto
                {
                    HirinigRequiredFileCode = x.HirinigRequiredFileCode,
                    HirinigDetailCode = x.HirinigDetailCode,
                    RecruitRequiredFileCode = x.RecruitRequiredFileCode,
                    RequiredFileName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? x.RecruitRequiredFilesNavigation.Arabic_Name : x.RecruitRequiredFilesNavigation.Name,
                    FileName = x.RecruitRequiredFilesNavigation.FileName,
                }).ToList()
            }).FirstOrDefault();
        }

        /// <summary>
        /// Saves the hiring result and, on a positive result, emails the candidate and the HR
        /// users, all inside one TransactionScope. Complete is called only after the emails, so an
        /// exception while sending disposes the scope without completing it, and work enlisted in
        /// it is rolled back.
        /// </summary>
        public int SaveHiringDetails(HiringDetailsDto model)
        {
            int result = 0;

            HirinigDetails entity = _mapper.Map<HirinigDetails>(model);

            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
            {
                _unitOfWork.ApplyForJobsRepository.SaveHiringDetails(entity);
                result = _unitOfWork.Commit();
                // The generated HirinigDetailCode is copied back before the emails run, so the
                // caller's DTO has it.
                model.HirinigDetailCode = entity.HirinigDetailCode;

                // Check and Send Emails
                if(model.HireResult)
                {
                    CheckAndSendEmailsForSaveHiringDetails(model);
                }
                scope.Complete();
            }
            return result;
        }



        /// <summary>
        /// Emails a hired candidate the selection notice with the required files attached, then
        /// notifies the users tied to the job's GeneralTypeCode. Both templates are sent as stored,
        /// without RazorParse.
        /// </summary>
        private void CheckAndSendEmailsForSaveHiringDetails(HiringDetailsDto model)
        {
            LocalStorageManagement localFileManagementHelper = new LocalStorageManagement(ApplicationContext.AppConfiguration.RecruitmentFolderRecruitRequiredFiles);
            List<Attachment> files = new List<Attachment>();
            // A null or empty file list is treated the same way: files ends up null, so the
            // candidate email has no attachments.
            if (model.Rec_HirinigRequiredFiles?.Any() == true)
            {
                var recruitRequiredFilesCodeList = model.Rec_HirinigRequiredFiles.Select(w => w.RecruitRequiredFileCode).ToList();
                foreach (var recruitRequiredFilesCode in recruitRequiredFilesCodeList)
                {
                    var recruitRequiredFilesItem = _unitOfWork.RecruitRequiredFilesRepository.GetById(recruitRequiredFilesCode);
                    // The file path is the configured folder followed by the file code formatted
                    // with StringRecruitFileFormatCode. The file is then read from there under the
                    // required file's FileName.
                    var oriPath = ApplicationContext.AppConfiguration.RecruitmentFolderRecruitRequiredFiles + recruitRequiredFilesCode.ToString(ApplicationContext.AppConfiguration.StringRecruitFileFormatCode);
                    // The file's bytes are wrapped in a MemoryStream and attached under the stored
                    // FileName.
                    var file = new Attachment(new System.IO.MemoryStream(localFileManagementHelper.ReadFile(oriPath, recruitRequiredFilesItem.FileName)), recruitRequiredFilesItem.FileName);
                    files.Add(file);
                }
            }
            else
            {
                files = null;
            }

            #region Send Foreigner User Via Email
            EmailTemplateCodes emailTemplateCode = EmailTemplateCodes.Rec_NotificationOfSelectionFromCompleteHiringData;
            var emailForCandidateTemplate = _unitOfWork.EmailTemplateLevelRepository.GetEmailTemplate((int)emailTemplateCode);

            List<int> lstToUser = new List<int>() { model.ForeignerUserCode };

            List<MailAddress> mailingList = GetToForeignerMailingList(lstToUser);
            if (mailingList != null && mailingList.Any())
            {

                ApplicationContext.ConnectionManager.BranchConnectionString.SendMailWithEmbeddedImages(mailingList,
                    null, null, files, emailForCandidateTemplate.Subject, emailForCandidateTemplate.Body, ApplicationContext.AppConfiguration.EmailFilesHireCandidatesFolder);

                // The flag is set only on the DTO, after SaveHiringDetails has already committed,
                // and only when a candidate address was found.
                model.SentEmailIsHired = true; 
            }
            #endregion

            #region Send HR Managers Via Email
            var applyForJob = _unitOfWork.ApplyForJobsRepository.GetById(model.ApplyForJobCode);
            var recruitmentJob = _unitOfWork.RecruitJobRepository.GetById(applyForJob.RecruitJobCode);

            // HR users are chosen by the job's GeneralTypeCode; a job without one sends no HR
            // email.
            if (recruitmentJob.GeneralTypeCode != null)
            {
                var hrManagers = _unitOfWork.SecurityUserRepository.GetUsersByGeneralType(recruitmentJob.GeneralTypeCode.GetValueOrDefault());
                var hrManagersMailingList = GetToUserMailingList(hrManagers.Select(p => p.SecurityUserCode).ToList());

                if (hrManagersMailingList != null && hrManagersMailingList.Any())
                {
                    EmailTemplateCodes emailTemplate = EmailTemplateCodes.Rec_NotificationOfSelectionforhiringProcedures;
                    var emailForHrTemplate = _unitOfWork.EmailTemplateLevelRepository.GetEmailTemplate((int)emailTemplate);

                    ApplicationContext.ConnectionManager.BranchConnectionString.SendMailWithEmbeddedImages(hrManagersMailingList,
                    null, null, null, emailForHrTemplate.Subject, emailForHrTemplate.Body, ApplicationContext.AppConfiguration.EmailFilesCompleteHiringDataFolder);
                }
            }

            #endregion
        }

        public int UpdateCandidateIsHired(ApplyForJobDto model)
        {
            // A null ApplyForJobCode is passed as 0.
            _unitOfWork.ApplyForJobsRepository.UpdateCandidateIsHired(model.ApplyForJobCode.GetValueOrDefault(), model.IsHired);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Lists the applications for a job with null grades, evaluation status and passed stages
        /// replaced by defaults. It also flags jobs that have questions, and throws when the page
        /// is empty.
        /// </summary>
        public PagingResult<ApplyForJobDto> GetCandidatesAppliedJobsByRecJob(RecruitJobCandidatesSearchDto search)
        {
            // Any sort the client requested is replaced by TotalGrade descending before the
            // repository builds the query.
            search.PagingRequest.Sort = new SortObject[] { new SortObject() { ColumnName = "TotalGrade", SortDirection = SortDirection.DESC } };
            var query = _unitOfWork.ApplyForJobsRepository.GetCandidatesAppliedJobsByRecJob(search);
            var result = query.Select(p => new ApplyForJobDto
            {
                ApplyForJobCode = p.ApplyForJobCode,
                RecruitJobCode = p.RecruitJobCode,
                ForeignerUserCode = p.ForeignerUserCode,
                IsSubmitted = p.IsSubmitted,
                TotalGrade = p.TotalGrade ?? 0,
                EvaluationStatus = p.EvaluationStatus ?? (byte) EvaluationStatus.NotEvaluated,

                HaveOffers = p.HaveOffers,
                IsHired = p.IsHired,
                PassedStages = p.PassedStages ?? 0,
                HaveQuestions = p.RecruitJobNavigation.RecruitJobQuestions.Any(),
                PersonalInterviewStageName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.PersonalInterviewStagesNavigation.Arabic_Name : p.PersonalInterviewStagesNavigation.Name,
                CandidateName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.ForeignerUserNavigation.Arabic_Name : p.ForeignerUserNavigation.Name,
                PositionCode = p.RecruitJobNavigation.PositionNavigation.PositionCode,
                NewEmployeesRequestCode = p.RecruitJobNavigation.NewEmployeesRequestCode
            }).OrderBy(x => x.TotalGrade).ToPagingResult(search.PagingRequest);
            

            if (result.Items == null || !result.Items.Any())
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }
            return result;
        }

        /// <summary>
        /// Returns the user's non-consolidated branches and marks which of them the job already
        /// uses. Branch codes come from the branch database, and branch names from the ERP client
        /// database.
        /// </summary>
        public List<SecurityUserClientBranchDto> GetSecurityUserBranchForReqJob(int recruitJobCode, int securityUserCode)
        {
            var SecurityUserBranchCodeList = DapperDataLayer.Query<int>(ApplicationContext.ConnectionManager.BranchConnectionString, $"select BranchCode from SecurityUserBranch where IsConsolidated=0 and securityUserCode={securityUserCode}")?.ToList();
            // An empty code list returns an empty list early, which also avoids building an empty
            // IN () clause.
            if (SecurityUserBranchCodeList != null && !SecurityUserBranchCodeList.Any())
            {
                return new List<SecurityUserClientBranchDto>();
            }
            // Codes are joined for the IN list, so [3, 7] becomes "3,7".
            string listStrLineElements = string.Join(",", SecurityUserBranchCodeList);

            var SecurityUserBranchList = DapperDataLayer.Query<SecurityUserClientBranchDto>(ApplicationContext.ConnectionManager.ErpClientConnectionString, $"SELECT BranchId,Name,NameAr as Arabic_Name  FROM Branches WHERE BranchId in({ listStrLineElements })") ?.ToList();

            List<int> listRecruitJobBranch = _unitOfWork.RecruitJobRepository.GetAllQueryable().Where(p => p.RecruitJobCode == recruitJobCode).SelectMany(p => p.RecruitJobBranchs).Select(p => p.BranchId)?.ToList();

            // A branch is marked selected when its BranchId is among the job's RecruitJobBranchs.
            SecurityUserBranchList?.ForEach(p => p.IsSelectInRecruitJob = listRecruitJobBranch.Contains(p.BranchId));

            return SecurityUserBranchList;

        }
        /// <summary>
        /// The send-to-manager flag is committed before any email goes out, so a failure while
        /// sending does not undo the flag.
        /// </summary>
        public void UpdateJobApplyingStageSendToManger(int id)
        {
            _unitOfWork.JobApplyingStagesRepository.UpdateSendToManger(id);
            _unitOfWork.Commit();
            SendEmailsAndNotificationToMangers(id);

        }
        /// <summary>
        /// Emails and notifies the users responsible for the application's current stage. It uses
        /// the same stage lookup as the invitation flow, but with a fixed notification path and a
        /// template without stage numbers.
        /// </summary>
        private void SendEmailsAndNotificationToMangers(int jobApplyingStageCode)
        {

            var jobApplyingStageModel = _unitOfWork.JobApplyingStagesRepository.GetJobApplyingStages(jobApplyingStageCode);
            var applyForJobModel = _unitOfWork.ApplyForJobsRepository.GetByAppliedJob(jobApplyingStageModel.RecruitJobCode, jobApplyingStageModel.ForeignerUserCode);
            int? personalInterviewStageCode = applyForJobModel.PersonalInterviewStageCode;
            var foreignerJobStages = _unitOfWork.ApplyForJobsRepository.GetForeignerJobStages(jobApplyingStageModel.RecruitJobCode, jobApplyingStageModel.ForeignerUserCode);
            // The application's current stage must match one of the candidate's job stages,
            // because a null result here is read on the next line.
            var foreignerJobStage = foreignerJobStages.Where(x => x.PersonalInterviewStageCode == personalInterviewStageCode).FirstOrDefault();
            var personalInterviewStage = _unitOfWork.PersonalInterviewStagesRepository.GetById(foreignerJobStage.PersonalInterviewStageCode);

            #region Send Manager Via Email
            if (!string.IsNullOrEmpty(foreignerJobStage.UserCodeResponsibleInterview))
            {
                var recruit = _unitOfWork.RecruitJobRepository.GetById(jobApplyingStageModel.RecruitJobCode);
                var emailTemplateCode = EmailTemplateCodes.Rec_NotificationScheduleInterviews;
                var Template = GetInterviewStageManagerEmailTemplate(recruit, jobApplyingStageModel.ForeignerUserCode, emailTemplateCode, personalInterviewStage); 


                // Same comma-separated format as in the invitation flow: "12,40" becomes [12, 40],
                // and a non-numeric entry makes int.Parse throw.
                var lstToManageUser = foreignerJobStage.UserCodeResponsibleInterview.Split(',').Select(int.Parse).ToList();

                List<MailAddress> hrManagersMailingList = GetToUserMailingList(lstToManageUser);
                if (hrManagersMailingList != null && hrManagersMailingList.Any())
                {
                    ApplicationContext.ConnectionManager.BranchConnectionString.SendMailWithEmbeddedImages(hrManagersMailingList,
                    null, null, null, Template.Subject, Template.Body, ApplicationContext.AppConfiguration.EmailFilesFolder);

                    string notificationUrl = "/Recruitment/InterviewSchedule/Index?SrchApplyForJobCode=" + EncryptUrl(applyForJobModel.ApplyForJobCode.ToString())
                        + "&SrchInterviewStageCode=" + EncryptUrl(personalInterviewStageCode.ToString());

                    SendNotificationToUsers(notificationUrl, LogData.UserCode, applyForJobModel.ApplyForJobCode, personalInterviewStage.PersonalInterviewStageCode, Template, lstToManageUser);
                }
            }
            #endregion
        }

        /// <summary>
        /// Loads the template and renders its Body with the candidate, position and stage names in
        /// both languages. The Subject is left unchanged, and the template instance is changed in
        /// place before it is returned.
        /// </summary>
        private EmailTemplate GetInterviewStageManagerEmailTemplate(RecruitJob recruit, int foreignerUserCode, EmailTemplateCodes emailTemplateCode, PersonalInterviewStages personalInterviewStage)
        {
            EmailTemplate emailTemplate = _unitOfWork.EmailTemplateLevelRepository.GetEmailTemplate((int)emailTemplateCode);

            var position = _unitOfWork.PositionRepository.GetById(recruit.PositionCode);
            var foreignerUser = _unitOfWork.ForeignerUsersRepository.GetForeignerById(foreignerUserCode);
            var model = new InterviewScheduleFieldsDto
            {
                CandidateName = foreignerUser.Name,
                CandidateNameAr = foreignerUser.Arabic_Name,
                RecruitmentJobNameAr = position.Arabic_Name,
                RecruitmentJobNameEn = position.Name,
                StageNameAr = personalInterviewStage.Arabic_Name,
                StageName = personalInterviewStage.Name
            };

            emailTemplate.Body = emailTemplate.Body.RazorParse(model);

            return emailTemplate;
        }

        /// <summary>
        /// Works like GetInterviewStageManagerEmailTemplate and adds the stage position as strings.
        /// For the third of five stages, StageNumber is "3" and StageCount is "5".
        /// </summary>
        private EmailTemplate GetEmailTemplateForInterviewStage(RecruitJob recruit, int foreignerUserCode, EmailTemplateCodes emailTemplateCode, PersonalInterviewStages personalInterviewStage, int recruitJobStageCount, int stageNumber)
        {
            EmailTemplate emailTemplate = _unitOfWork.EmailTemplateLevelRepository.GetEmailTemplate((int)emailTemplateCode);

            var position = _unitOfWork.PositionRepository.GetById(recruit.PositionCode);
            var foreignerUser = _unitOfWork.ForeignerUsersRepository.GetForeignerById(foreignerUserCode);
            var model = new InterviewStageFields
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

            emailTemplate.Body = emailTemplate.Body.RazorParse(model);

            return emailTemplate;
        }
        /// <summary>
        /// Renders the candidate's invitation body from the current stage's template with the
        /// candidate, stage, step position, date, times and notes. It stores the result in
        /// model.EmailContent and returns it.
        /// </summary>
        private string GetEmailBodyFields(JobApplyingStageDetailDto model)
        {
            // Important to ReParse Email : Database have the origin Email Template

            var jobApplyingStageModel = _unitOfWork.JobApplyingStagesRepository.GetJobApplyingStages(model.JobApplyingStageCode);
            var foreignerUser = _unitOfWork.ForeignerUsersRepository.GetForeignerById(jobApplyingStageModel.ForeignerUserCode);
            var personalInterviewStage = _unitOfWork.PersonalInterviewStagesRepository.GetById(jobApplyingStageModel.PersonalInterviewStageCode);
            var foreignerJobStages = _unitOfWork.ApplyForJobsRepository.GetForeignerJobStages(jobApplyingStageModel.RecruitJobCode, jobApplyingStageModel.ForeignerUserCode);
            // The step number comes from the candidate's job stage that matches the stage's own
            // PersonalInterviewStageCode, so that stage must be present in the list.
            var stepNumber = foreignerJobStages.FirstOrDefault(p => p.PersonalInterviewStageCode == jobApplyingStageModel.PersonalInterviewStageCode).StepNumber;

            var JobApplyingStepsFields = new JobApplyStepsFieldsDto
            {
                CandidateName = foreignerUser.Name,
                CandidateNameAr = foreignerUser.Arabic_Name,
                StageName = personalInterviewStage.Name,
                StageNameAr = personalInterviewStage.Arabic_Name,
                StageNumber = stepNumber.ToString(),
                StageCount = foreignerJobStages.Count.ToString(),
                InvitationDate = model.InvitationDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                FromTime = $"{model.FromTime:hh\\:mm}",
                ToTime = $"{model.ToTime:hh\\:mm}",
                Notes = model.Notes
            };

            var emailTemplateBody = _mapper.Map<PersonalInterviewStagesDto>(personalInterviewStage).Body;
            // The stored template body is rendered, not model.EmailContent, so any edits the
            // caller made to the draft content are replaced.
            model.EmailContent = emailTemplateBody.RazorParse(JobApplyingStepsFields);

            return model.EmailContent;
        }
        /// <summary>
        /// Builds addresses from user records, with the user's Name as the display name. An empty
        /// or malformed Email makes the MailAddress constructor throw, which stops the whole send.
        /// </summary>
        private List<MailAddress> GetToUserMailingList(List<int> lstUser)
        {
            List<MailAddress> mailingList = _unitOfWork.SecurityUserRepository.GetUsersByIds(lstUser).Select(user => new MailAddress(user.Email, user.Name)).ToList();
            return mailingList;
        }
    }
}
