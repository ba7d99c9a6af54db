/*
 * Builds the interview-stage plan that a foreign applicant follows for one recruitment job, saves
 * changes to it, and lists a job's stages and applicants. GetForeignerJobStagesSearch takes the
 * stages already assigned to the job and applicant pair and marks them selected. It locks any
 * assigned stage that already has a test result. It then appends every other interview stage as
 * unselected and sorts the whole list by step. UpdateForeignerJobStages sends the edited list back
 * through the shared unit of work and commits. The two listing methods read through repositories
 * and map entities to DTOs with AutoMapper.
 */
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using Models.Recruitment;
using Models.Recruitment.Resource;
using SharedKernel.Global;
using SharedKernel.Recruitment;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Recruitment.AppServices
{
    public class RecruitJobStagesService : IRecruitJobStagesService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }

        public RecruitJobStagesService(
            IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }       
        public List<ForeignerJobStagesDto> GetForeignerJobStagesSearch(int recruitJobCode, int foreignerUserCode)
        {
            // Stage records from the applicant's application; below they are used only to find
            // which assigned stages already hold a test result.
            var jobApplyingStages = _unitOfWork.RecruitJobStagesRepository.GetJobApplyingStages(recruitJobCode, foreignerUserCode).ToList();

            var list = _unitOfWork.RecruitJobStagesRepository.GetForeignerJobStagesSearch(recruitJobCode, foreignerUserCode)
                .Select(p => new ForeignerJobStagesDto
                {
                    PersonalInterviewStageName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.PersonalInterviewStageNavigation.Arabic_Name : p.PersonalInterviewStageNavigation.Name,
                    StepNumber = p.StepNumber,
                    PersonalInterviewStageCode = p.PersonalInterviewStageCode,
                    UserCodeResponsibleInterview = p.UserCodeResponsibleInterview,
                    IsSelected = true,
                    Name = p.PersonalInterviewStageNavigation.Name,
                    Arabic_Name = p.PersonalInterviewStageNavigation.Arabic_Name,
                }).ToList();

            // With no assigned stages the method returns an empty list, so the unassigned stages
            // are not offered in that case either.
            if (list.Count == 0)
            {
                return new List<ForeignerJobStagesDto>();
            }

            // A stage is locked when the application has a record with the same stage code and a
            // non-null TestResult; for example, stage 3 with a recorded result gets CantChange =
            // true.
            list.ForEach(x => x.CantChange = jobApplyingStages.Count > 0 && jobApplyingStages.Any(w => w.PersonalInterviewStageCode == x.PersonalInterviewStageCode && w.TestResult != null));

            // UserCodeResponsibleInterview holds comma-separated user codes, so "4,17" becomes [4,
            // 17]; a non-numeric piece, such as the empty one in "4,,17", makes int.Parse throw
            // FormatException.
            list.ForEach(x => x.UserCodeResponsibleList = string.IsNullOrEmpty(x.UserCodeResponsibleInterview) ? new List<int>() : x.UserCodeResponsibleInterview.Split(',').Select(int.Parse).ToList());

            var personalInterviewStageCodeList = list.Select(x => x.PersonalInterviewStageCode).ToList();

            // Unassigned stages get StepNumber 100, which sorts them after any assigned stage
            // whose step number is below 100.
            var personalInterviewLeftIn = _unitOfWork.RecruitJobStagesRepository.GetPersonalInterviewStagesNotInJobStages(personalInterviewStageCodeList)
                .Select(p => new ForeignerJobStagesDto
                {
                    PersonalInterviewStageCode = p.PersonalInterviewStageCode,
                    IsSelected = false,
                    PersonalInterviewStageName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name,
                    StepNumber = 100
                }).ToList();

            personalInterviewLeftIn.AddRange(list);

            // OrderBy is stable, so unselected stages (added first) come before any assigned stage
            // that also has step 100.
            return personalInterviewLeftIn.OrderBy(x => x.StepNumber).ToList();

        }

        public int UpdateForeignerJobStages(List<ForeignerJobStagesDto> lstInterviewStages, int actionBy, System.DateTime actionDate)
        {
            // The first stage not flagged CantChange is mapped on its own as the current stage;
            // FirstOrDefault yields null when every stage is locked or the list is empty.
            var currentInterviewStage = _mapper.Map<ForeignerJobStage>(lstInterviewStages.Where(x => !x.CantChange).FirstOrDefault());
            var mappedInterviewStages = _mapper.Map<List<ForeignerJobStage>>(lstInterviewStages);
            // The action date is passed both as given and converted to the Hijri calendar.
            _unitOfWork.RecruitJobStagesRepository.UpdateForeignerJobStages(mappedInterviewStages, currentInterviewStage, actionDate, DALTATO.DateUtilities.DateTimeUtilities.ConvertDateToHijri(actionDate, 0) , actionBy);

            return _unitOfWork.Commit();

        }

        /// <summary>
        ///  jop stages
        /// </summary>
        /// <param name="recruitJobCode"></param>
        /// <returns></returns>
        public IList<RecruitJobStagesDto> GetRecruitJobStages(int recruitJobCode)
        {
            var gradesList = _unitOfWork.RecruitJobStagesRepository.GetRecruitJobStagesByJobCode(recruitJobCode);

            return _mapper.Map<IList<RecruitJobStages>, IList<RecruitJobStagesDto>>(gradesList);
        }


        public List<ForeignerUserListDto> GetForeignerUserByRecruitJobCode(int? recruitJobCode)
        {
            // Applicant codes come from job applications, and the users are then loaded by that
            // code list.
            var foreignerUserCodes = _unitOfWork.ApplyForJobsRepository.GetForeignerUserForRecruitJobStage(recruitJobCode);

            var users = _unitOfWork.ForeignerUsersRepository.GetByForeignerUserCodeList(foreignerUserCodes);

            return _mapper.Map<List<ForeignerUserListDto>>(users);
        }
    }
}
