/*
 * Application service for recruitment jobs that sits between callers and the unit of work, reading
 * entities through its repositories and projecting or AutoMapper-mapping them into DTOs. Writes
 * (Save, Remove, PublishOnline, SaveFieldsDisplayOnline) stage changes on repositories and then
 * call Commit once, so each operation's changes are committed together. Before committing, Save,
 * Remove and SaveFieldsDisplayOnline copy LogData onto the unit of work. Save and Remove also keep
 * an attachment file in the recruitment job folder in step with the record, after the commit.
 * Display names are chosen from Arabic_Name or Name according to
 * HeaderDataProperties.CurrentLanguage.
 */
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using Microsoft.EntityFrameworkCore;
using Models.Recruitment;
using Models.Recruitment.Resource;
using SharedKernel.BLL;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using SharedKernel.Recruitment;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.Linq;
using System;
using static Models.Recruitment.ApplyForJobDto;
using SharedKernel.Recruitment.CustomEntities;

namespace BLL.Recruitment.AppServices
{
    public class RecruitJobService : IRecruitJobService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Set by the caller before a write; it is handed to the unit of work just before Commit,
        /// so any value set after the call has no effect on that write.
        /// </summary>
        public LogData LogData { get; set; }

        public RecruitJobService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Returns every job mapped to DTOs, but treats an empty or null result as an error and
        /// throws NotExistdata instead of returning an empty list.
        /// </summary>
        public IList<RecruitJobDto> GetAll()
        {

            var datas = _unitOfWork.RecruitJobRepository.GetAll();

            if (datas == null || !datas.Any())
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }
            return _mapper.Map<IList<RecruitJobDto>>(datas);
        }
        /// <summary>
        /// Pages over all jobs with the caller's PagingRequest and throws NotExistdata when the
        /// requested page has no items, which also happens for a page number beyond the last page.
        /// </summary>
        public PagingResult<RecruitJobDto> GetAllSearch(QuickSearchDto search)
        {

            var data = _unitOfWork.RecruitJobRepository.GetAllQueryable().ToPagingResult(search.PagingRequest);
            if (data.Items == null || !data.Items.Any())
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }
            return _mapper.Map<PagingResult<RecruitJobDto>>(data);

        }
        
        /// <summary>
        /// Loads one job, throws NotExistdata if it is missing, then fills two extras the mapper
        /// does not supply: the attachment content, read from disk when FilePath is set, and the
        /// offer parameters linked to the job.
        /// </summary>
        public RecruitJobDto GetById(int id)
        {
            var job = _unitOfWork.RecruitJobRepository.GetById(id) 
                    ?? throw new CustomException(RecruitmentCommonRes.NotExistdata);

            var model = _mapper.Map<RecruitJobDto>(job);
            if (!string.IsNullOrEmpty(model.FilePath))
            {
                model.Content = ApplicationContext.AppConfiguration.RecruitmentFolderRecruitJob
                                                  .ReadAttachment(job.RecruitJobCode, ApplicationContext.AppConfiguration.StringRecruitFileFormatCode,
                                                                  job.FilePath);
            }
            // Offer parameters are matched by RecruitJobCode equal to the requested id and carry
            // both language names, because this projection does not pick a language.
            var recruitJobOfferParameterDtos = _unitOfWork.RecruitJobOfferParameterRepository.GetAllQueryable()
                                                          .Where(p=>p.RecruitJobCode == id)
                                                          .Select(p=>new RecruitJobOfferParameterDto
                                                                     {
                                                                         JobOfferParameterCode = p.JobOfferParameterCode,
                                                                         Arabic_Name = p.JobOfferParameterNavigation.Arabic_Name,
                                                                         Name = p.JobOfferParameterNavigation.Name,
                                                                     }).ToList();
            model.RecruitJobOfferParameters = recruitJobOfferParameterDtos;
            return model;
        }


        /// <summary>
        /// Refuses to delete a job that already has candidates, then deletes the row and, only
        /// after Commit returns, removes its attachment; if Commit throws, the file is left in
        /// place.
        /// </summary>
        public int Remove(int id)
        {
            var recruitJobHaveCandidates = _unitOfWork.RecruitJobRepository.CheckJobHaveCandidates(id);
            if (recruitJobHaveCandidates)
            {               
                throw new CustomException(RecruitmentCommonRes.MsgDeleteJobError);
            }

            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.RecruitJobRepository.GetById(id)??
                         throw new CustomException(RecruitmentCommonRes.NotExistdata);
            _unitOfWork.RecruitJobRepository.Remove(entity);
            var result = _unitOfWork.Commit();
            ApplicationContext.AppConfiguration.RecruitmentFolderRecruitJob
                              .RemoveAttachment(entity.RecruitJobCode, ApplicationContext.AppConfiguration.StringRecruitFileFormatCode, entity.FilePath);
            return result;
        }
        /// <summary>
        /// Inserts when id is 0, otherwise updates the job with that id, and returns the value
        /// Commit returns.
        /// </summary>
        public int Save(RecruitJobDto model, int id = 0)
        {
            // Runs first because, for a new job, it can throw on a duplicate active position and
            // it replaces RecruitJobQuestions with the position's default questions before
            // mapping.
            RecruitJobValidation(model);
            // Every save, edit included, resets the job to status 1 and active.
            model.Status = 1;
            model.IsActive = true;
            _unitOfWork.LogData = LogData;


            // On edit, each branch row is stamped with the job id so the mapped children point to
            // the job being edited rather than to whatever code the client sent.
            if (id != 0 && model.RecruitJobBranchs != null && model.RecruitJobBranchs.Count > 0)
                model.RecruitJobBranchs.ForEach(p => { p.RecruitJobCode = id; });

            var entity = _mapper.Map<RecruitJob>(model);

            // Only an insert copies the creation audit fields and only an edit copies the
            // modification fields; the other pair is left as the mapper produced it.
            if (id == 0)
            {
                entity.CreatedBy = model.CreatedBy;
                entity.CreationDate = model.CreationDate;
                _unitOfWork.RecruitJobRepository.Add(entity);
            }
            else
            {
                entity.RecruitJobCode = id;
                entity.ModifiedBy = model.ModifiedBy;
                entity.ModificationDate = model.ModificationDate;
                _unitOfWork.RecruitJobRepository.Edit(id, entity);
            }
            // The entity's key is read back after Commit, so on insert the code stored in
            // model.RecruitJobCode is the key the database assigned, which the attachment is then
            // saved under.
            var result = _unitOfWork.Commit();

            model.RecruitJobCode = entity.RecruitJobCode;

            //Saving the File attache if any
            if (model.Content != null)
            {
                ApplicationContext.AppConfiguration.RecruitmentFolderRecruitJob
                                 .SaveAttachement( model.RecruitJobCode.GetValueOrDefault(),
                                                  ApplicationContext.AppConfiguration.StringRecruitFileFormatCode,
                                                  model.Content, model.FilePath);
            }
            return result;
        }

        /// <summary>
        /// Applies only when the DTO has no RecruitJobCode, i.e. a new job. It throws if the
        /// repository reports an active job for the same position, category and work site; a
        /// missing CreationDate is passed as DateTime.MinValue. Any questions the caller sent are
        /// overwritten by the position's default templates.
        /// </summary>
        private void RecruitJobValidation(RecruitJobDto model)
        {
            if (!model.RecruitJobCode.HasValue)
            {
                bool thereJobWithSamePositionActive = _unitOfWork.RecruitJobRepository.IsRecuritJobActive(model.PositionCode, model.JobCategoryCode, model.WorkSiteCode, model.CreationDate.GetValueOrDefault());
                if (thereJobWithSamePositionActive)
                {
                    throw new CustomException(RecruitmentCommonRes.ThisPositionStillActive);
                }

                var defaultQuestions = _unitOfWork.QuestionTemplateRepository.GetDefaultQuestionsForJob(model.PositionCode)
                   .Select(p => new RecruitJobQuestionDto()
                   {
                       QuestionTemplateCode = p.QuestionTemplateCode,
                       QuestionGrade = p.QuestionGrade,
                       QuestionTypeCode = p.QuestionTypeCode,
                       QuestionKind = p.QuestionKind,
                   }).ToList();

                model.RecruitJobQuestions = defaultQuestions;
            }
        }
        /// <summary>
        /// Builds a job list filtered in one of two modes and projected to DTOs before paging.
        /// </summary>
        public PagingResult<RecruitJobDto> GetRecruitJobDetial(RecruitJobSearch search)
        {
            var result = _unitOfWork.RecruitJobRepository.GetRecruitJobDetialAsQueryable();

            // Advanced search: each of the four criteria is ignored when it is null, so with all
            // four null every job is returned; e.g. only SrchPositionCode = 5 keeps jobs whose
            // position is 5.
            if (search.IsQuickSearch == false)
            {
                result = result.Where(p => search.SrchJobCategoryCode == null || p.JobCategoryCode == search.SrchJobCategoryCode)
                    .Where(p => search.SrchPositionCode == null || p.PositionCode == search.SrchPositionCode)
                    .Where(p => search.SrchJobRoleCode == null || p.JobRoleCode == search.SrchJobRoleCode)
                    .Where(p => search.SrchWorkSiteCode == null || p.WorkSiteCode == search.SrchWorkSiteCode).AsQueryable();
            }
            else if (search.IsQuickSearch == true && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                result = ApplayQuickSearch(search, result);
            }

            // Computed once outside the projection so the expression uses a fixed boolean for the
            // language choice.
            bool isArabicLanguage = HeaderDataProperties.CurrentLanguage == Languages.Arabic;
            var finalData = result.Select(p => new RecruitJobDto
            {
                RecruitJobCode = p.RecruitJobCode,
                JobCategoryCode = p.JobCategoryCode,
                JobCategoryName = isArabicLanguage ? p.JobCategoryNavigation.Arabic_Name : p.JobCategoryNavigation.Name,
                PositionName = isArabicLanguage ? p.PositionNavigation.Arabic_Name : p.PositionNavigation.Name,
                ContractCode = p.ContractCode,
                WorkSiteName = isArabicLanguage ? p.WorkSiteNavigation.Arabic_Name : p.WorkSiteNavigation.Name,
                GenderCode = p.GenderCode,
                OnlineStatus = p.OnlineStatus,
                ShowConditionJob = p.ShowConditionJob,
                CreationDate = p.CreationDate,
            }).ToPagingResult(search.PagingRequest);
            return finalData;
        }

        /// <summary>
        /// Keeps a job if the search text is a substring of the Arabic or English name of its
        /// position, job category or work site; any one of the six matches is enough.
        /// </summary>
        private IQueryable<RecruitJob> ApplayQuickSearch(RecruitJobSearch search, IQueryable<RecruitJob> lstEntities)
        {

            lstEntities = lstEntities.Where(p => (p.PositionNavigation.Arabic_Name.Contains(search.SrchQuickSearch) || p.PositionNavigation.Name.Contains(search.SrchQuickSearch)) ||
                                                 (p.JobCategoryNavigation.Name.Contains(search.SrchQuickSearch) || p.JobCategoryNavigation.Arabic_Name.Contains(search.SrchQuickSearch)) ||
                                                 (p.WorkSiteNavigation.Name.Contains(search.SrchQuickSearch) || p.WorkSiteNavigation.Arabic_Name.Contains(search.SrchQuickSearch)));
            return lstEntities;
        }

        /// <summary>
        /// Returns every interview stage, marking which ones the job uses. With a positive job
        /// code, the job's stages come back selected with their own step numbers and responsible
        /// users, and the rest come back unselected with step 100. Without a code, all stages are
        /// unselected with step 100 and an empty responsible-user string.
        /// </summary>
        public List<RecruitJobStagesDto> GetPersonalInterviewStagesRecJob(int? recruitJobCode)
        {
            if (recruitJobCode.HasValue && recruitJobCode > 0)
            {
                List<RecruitJobStagesDto> data = _unitOfWork.RecruitJobStagesRepository.GetRecruitJobStagesByJobCode((int)recruitJobCode)
                                                            .Select(p => new RecruitJobStagesDto
                                                            {
                                                                PersonalInterviewStageName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.PersonalInterviewStagesNavigation.Arabic_Name : p.PersonalInterviewStagesNavigation.Name,
                                                                StepNumber = p.StepNumber,
                                                                PersonalInterviewStageCode = p.PersonalInterviewStageCode,
                                                                UserCodeResponsibleInterview = p.UserCodeResponsibleInterview,
                                                                IsSelected = true
                                                            }).ToList();


                // The responsible users are stored as a comma-separated string and parsed into
                // ints, e.g. "3,7" becomes [3, 7]; any non-numeric entry makes int.Parse throw.
                data.ForEach(x => x.UserCodeResponsibleList = string.IsNullOrEmpty(x.UserCodeResponsibleInterview) ? new List<int>() : x.UserCodeResponsibleInterview.Split(",").Select(int.Parse).ToList());
                var personalInterviewStageCodes = data.Select(x => x.PersonalInterviewStageCode).ToList();


                // Stages already assigned to the job are excluded here so each stage appears once
                // in the merged list.
                var personalStages = _unitOfWork.PersonalInterviewStagesRepository.GetAllQueryable()
                            .Where(x => !personalInterviewStageCodes.Contains(x.PersonalInterviewStageCode))
                            .Select(p => new RecruitJobStagesDto
                            {
                                PersonalInterviewStageCode = p.PersonalInterviewStageCode,
                                IsSelected = false,
                                PersonalInterviewStageName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name,
                                StepNumber = 100
                            }).ToList();

                // Selected stages are appended after the unselected ones. OrderBy is stable, so a
                // selected stage with step 100 sorts after the unselected stages that share that
                // value.
                personalStages.AddRange(data);
                return personalStages.OrderBy(x => x.StepNumber).ToList();
            }

            return _unitOfWork.PersonalInterviewStagesRepository.GetAllQueryable()
                              .Select(p => new RecruitJobStagesDto
                              {
                                  PersonalInterviewStageCode = p.PersonalInterviewStageCode,
                                  UserCodeResponsibleInterview = "",
                                  IsSelected = false,
                                  PersonalInterviewStageName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name,
                                  StepNumber = 100
                              }).ToList();

        }

        public List<ApplyForJobDto> GetApplyForJobListByRecruitJobCode(int recruitJobCode)
        {
            var applyForJobDtos = _unitOfWork.ApplyForJobsRepository.GetApplyForJobListByRecruitJobCode( recruitJobCode);
            return _mapper.Map<List<ApplyForJobDto>>(applyForJobDtos);
        }
        /// <summary>
        /// Delegates the publish change to the repository and commits it; no LogData is assigned on
        /// this path.
        /// </summary>
        public int PublishOnline(int recruitJobCode)
        {
            _unitOfWork.RecruitJobRepository.PublishOnline(recruitJobCode);
            return _unitOfWork.Commit();
            
        }

        /// <summary>
        /// Throws NotExistdata when the job is not found, and uses the English name for every
        /// language other than Arabic.
        /// </summary>
        public string GetRecruitJobPositionName(int recruitJobCode)
        {
            var recruitJobAndPosition = _unitOfWork.RecruitJobRepository.GetRecruitJobWithPosition(recruitJobCode)
                                      ?? throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return HeaderDataProperties.CurrentLanguage != Languages.Arabic ? recruitJobAndPosition.PositionNavigation.Name : recruitJobAndPosition.PositionNavigation.Arabic_Name;
        }
        /// <summary>
        /// Lists the job's stored online-column settings, then appends the columns the repository
        /// returns for the codes already present, all marked not online. The appended entries have
        /// no RecruitJobOnlineColumnCode, so they carry the type's default.
        /// </summary>
        public List<RecruitJobOnlineColumnDto> GetRecruitJobOnlineColumns(int recruitJobCode)
        {
            var showOnlineColumns = _unitOfWork.RecruitJobRepository.GetRecruitJobOnlineColumnWithNavigations(recruitJobCode)
                                             .Select(p => new RecruitJobOnlineColumnDto()
                                             {
                                                 RecruitColumnCode = p.RecruitColumnCode,
                                                 RecruitColumnName = HeaderDataProperties.CurrentLanguage == Languages.Arabic
                                                          ? p.ShowOnlineRecruitColumnNavigation.Arabic_Name
                                                          : p.ShowOnlineRecruitColumnNavigation.Name,
                                                 RecruitJobCode = recruitJobCode,
                                                 IsOnline = p.IsOnline,
                                                 ShowConditionJob = p.Rec_RecruitJobNavigation.ShowConditionJob,
                                                 RecruitJobOnlineColumnCode = p.RecruitJobOnlineColumnCode

                                             }).ToList();

            var showOnlineCodes = showOnlineColumns.Select(x => x.RecruitColumnCode).ToList();

            var remainignShowOnlineColumns = _unitOfWork.RecruitJobRepository.GetShowOnlineRecruitColumns(showOnlineCodes)
                                                      .Select(p => new RecruitJobOnlineColumnDto()
                                                      {
                                                          RecruitColumnCode = p.RecruitColumnCode,
                                                          RecruitColumnName = HeaderDataProperties.CurrentLanguage == Languages.Arabic
                                                                   ? p.Arabic_Name
                                                                   : p.Name,
                                                          RecruitJobCode = recruitJobCode,
                                                          IsOnline = false,
                                                      });

            showOnlineColumns.AddRange(remainignShowOnlineColumns);
            return showOnlineColumns;

        }
        /// <summary>
        /// Replaces the job's online-column settings wholesale: existing rows are removed and the
        /// mapped list added under a single Commit. The job code comes from the first element, so
        /// an empty list throws ArgumentOutOfRangeException. Every element is assumed to belong to
        /// that same job.
        /// </summary>
        public int SaveFieldsDisplayOnline(List<RecruitJobOnlineColumnDto> lstRecruitJobOnlineColumn)
        {
            _unitOfWork.LogData = LogData;
            var recruitJobCode = lstRecruitJobOnlineColumn[0].RecruitJobCode;
            var entity = _unitOfWork.RecruitJobOnlineColumnRepository.GetAllQueryable()
                                    .Where(x => x.RecruitJobCode == recruitJobCode).ToList();

            _unitOfWork.RecruitJobOnlineColumnRepository.RemoveRange(entity);
            var mapEntity = _mapper.Map<List<RecruitJobOnlineColumnDto>, List<RecruitJobOnlineColumn>>(lstRecruitJobOnlineColumn);

            _unitOfWork.RecruitJobOnlineColumnRepository.AddRange(mapEntity);

            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Builds a dropdown-style list of online jobs. When a last apply date exists, it is
        /// appended to the localized position name after " - " in year-month-day form; otherwise
        /// only the name is shown.
        /// </summary>
        public List<RecruitJobDto> GetOnlineJobs()
        {
            var isArabicLang = HeaderDataProperties.CurrentLanguage == Languages.Arabic;
            var entities = _unitOfWork.RecruitJobRepository.GetOnlineJobs()
                                     .Select(p => new RecruitJobDto 
                                     {
                                         RecruitJobCode = p.RecruitJobCode,
                                         PositionName= p.LastApplayDate.HasValue ? 
                                               (isArabicLang? $"{p.PositionNavigation.Arabic_Name} - {p.LastApplayDate:yyyy-MM-dd}" : $"{p.PositionNavigation.Name} - {p.LastApplayDate:yyyy-MM-dd}")
                                               : (isArabicLang? p.PositionNavigation.Arabic_Name : p.PositionNavigation.Name)

                                     }).ToList();

            return entities;
        }

        /// <summary>
        /// Lists every foreign user with both language names, leaving the language choice to the
        /// caller.
        /// </summary>
        public List<ForeignerUserListDto> GetForeignerUser()
        {
            var entities = _unitOfWork.ForeignerUsersRepository.GetAllQueryable()
                                 .Select(x => new ForeignerUserListDto
                                 {
                                     ForeignerUserCode = x.ForeignerUserCode,
                                     Arabic_Name = x.Arabic_Name,
                                     Name = x.Name,
                                 }).ToList();
            return entities;

        }

        /// <summary>
        /// Two steps: the repository first collects the foreign user codes from the job's
        /// applications, and those codes then select the user records.
        /// </summary>
        public List<ForeignerUserListDto> GetForeignerUserByRecruitJobCode(int recruitJobCode)
        {
            var foreignerUsersCodes = _unitOfWork.ApplyForJobsRepository.GetForeignerUserByRecruitJobCode(recruitJobCode);
            var foreignerUsers = _unitOfWork.ForeignerUsersRepository.GetByForeignerUserCodeList(foreignerUsersCodes);
            return _mapper.Map<List<ForeignerUserListDto>>(foreignerUsers);
        }

        public ForeignerUserOutPutDto GetForeignerUserByCode(int foreignerUserCode)
        {
            var entity = _unitOfWork.ForeignerUsersRepository.GetForeignerById(foreignerUserCode);
            return _mapper.Map<ForeignerUserOutPutDto>(entity);
        }

        /// <summary>
        /// Combines a foreign user and the candidate record linked to the same user code into one
        /// object. The two lookups are independent and neither is checked for a missing result.
        /// </summary>
        public ApiForeignerUserAndCandidatesCustom GetForeignerUserAndDetailsById(int foreignerUserCode)
        {
            var foreignerUserCompositeEntity = new ApiForeignerUserAndCandidatesCustom();
            var foreignerUser = _unitOfWork.ForeignerUsersRepository.GetForeignerById(foreignerUserCode);
            foreignerUserCompositeEntity.ForeignerUserNavigation = _mapper.Map<ForeignerUserOutPutDto>(foreignerUser);

            var candidate = _unitOfWork.RecruitEmployeeRepository.GetCandidateByForeignerUserCode(foreignerUserCode);
            foreignerUserCompositeEntity.RecruitEmployeeNavigation = _mapper.Map<RecruitEmployeeDto>(candidate);
            return foreignerUserCompositeEntity;
        }

        /// <summary>
        /// Returns the stages recorded for one foreign user on one job, giving the localized name
        /// plus both raw names.
        /// </summary>
        public List<ForeignerJobStagesDto> GetForeignerJobStage(int recruitJobCode, int foreignerUserCode)
        {
            var entities = _unitOfWork.ForeignerJobStagesRepository.GetForeignerJobStageForRecJob(recruitJobCode, foreignerUserCode)
                            .Select(p => new ForeignerJobStagesDto
                            {
                                PersonalInterviewStageCode = p.PersonalInterviewStageCode,
                                PersonalInterviewStageName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.PersonalInterviewStageNavigation.Arabic_Name : p.PersonalInterviewStageNavigation.Name,
                                Name = p.PersonalInterviewStageNavigation.Name,
                                Arabic_Name = p.PersonalInterviewStageNavigation.Arabic_Name
                            }).ToList();
            return entities;
        }

        public List<ForeignerUserDto> GetForeignerJobStage()
        {
            int recruitJobCode = _unitOfWork.ForeignerJobStagesRepository.GetHashCode();
            var stages = _mapper.Map<List<ForeignerUserDto>>(recruitJobCode);
            return stages;
        }

        /// <summary>
        /// Delegates the check of whether the job already has submitted applications to the
        /// repository.
        /// </summary>
        public bool IsRecJobSubmitedInApplyForJob(int recruitJobCode)
            => _unitOfWork.RecruitJobRepository.IsRecJobSubmitedInApplyForJob(recruitJobCode);

        /// <summary>
        /// Throws NotExistdata when no application has that code.
        /// </summary>
        public ApplyForJobDto GetApplyForJobById(int applyJobCode)
        {
            var applyForJob = _unitOfWork.ApplyForJobsRepository.GetById(applyJobCode)
                          ?? throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return _mapper.Map<ApplyForJobDto>(applyForJob);
        }

        /// <summary>
        /// Returns the repository's position code strings for the job unchanged.
        /// </summary>
        public List<string> GetRecruitJobPositionCodeList(int recruitJobCode)
        {
            return _unitOfWork.RecruitJobRepository.GetRecruitJobPositionCodeList(recruitJobCode);
        }
    }
}
