/*
 * Serves the interview-scheduling screens by translating between API DTOs and the recruitment data
 * layer through an injected unit of work and AutoMapper. Candidate listing maps the incoming
 * search to the data-layer search type, lets the repository build the query, then pages and maps
 * the result back. Saving maps a whole batch of schedule DTOs to entities and persists them in one
 * commit. Reading projects a single applying stage, its localized names and its schedule slots
 * into one view object.
 */
using AutoMapper;

using BLL.Recruitment._IAppServices;

using DAL.Recruitment;
using DAL.Recruitment.Entities;

using Models.Recruitment;

using SharedKernel.Recruitment;

using DALTATO.ExtensionMethods.Paging;

using System.Collections.Generic;
using System.Linq;

namespace BLL.Recruitment.AppServices
{
    /// <summary>
    /// The unit of work is also handed to the CommonFunctionsService base constructor, so both
    /// share one data context.
    /// </summary>
    public class InterviewScheduleService : CommonFunctionsService, IInterviewScheduleService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        public LogData LogData { get; set; }

        public InterviewScheduleService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public PagingResult<CandidateApplyingStagesDto> GetCandidatesForInterviewSchedule(CandidateApplyingStagesSearch search)
        {
            // The repository accepts only its own search type, so the API search object is
            // converted first.
            var input = _mapper.Map<DAL.Recruitment.Models.CandidateApplyingStagesSearchDto>(search);
            // Paging runs after the repository builds its query, using the caller's PagingRequest;
            // the repository result is unpaged until this point.
            var result = _unitOfWork.InterviewScheduleRepository.GetCandidatesForInterviewSchedule(input).ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<CandidateApplyingStagesDto>>(result);
        }

        public void SaveInterviewSchedule(List<InterviewScheduleDto> interviewSchedules)
        {
            // The whole list maps in one call, so every schedule in the batch goes through the
            // same repository save.
            var model = _mapper.Map<List<InterviewSchedule>>(interviewSchedules);
            _unitOfWork.InterviewScheduleRepository.SaveInterviewSchedule(model);
            // Nothing reaches the database until Commit; the commit's return value is discarded
            // here.
            _unitOfWork.Commit();
        }

        public InterviewScheduleViewDataDto GetInterviewSchedule(int jobApplyingStageCode)
        {
            // The filter and projection stay in the query, so only the selected columns are
            // loaded. Arabic requests read each Arabic_Name, and any other language reads Name.
            // FirstOrDefault returns null when no stage has this code. InterviewScheduleList
            // carries every slot of the stage, with IsSelected marking the chosen ones.
            return _unitOfWork.JobApplyingStagesRepository.GetCandidatesForInterviewResultQueryable().Where(p => p.JobApplyingStageCode == jobApplyingStageCode).Select(p => new InterviewScheduleViewDataDto
            {
                JobApplyingStageCode = p.JobApplyingStageCode,
                SendInvetation = p.SendInvetation,

                JobPositionName = HeaderDataProperties.CurrentLanguage ==
                Languages.Arabic ? p.RecruitJobNavigation.PositionNavigation.Arabic_Name : p.RecruitJobNavigation.PositionNavigation.Name,

                CandidateNmae = HeaderDataProperties.CurrentLanguage ==
                Languages.Arabic ? p.ForeignerUserNavigation.Arabic_Name : p.ForeignerUserNavigation.Name,

                CountryName = HeaderDataProperties.CurrentLanguage ==
                Languages.Arabic ? p.RecruitJobNavigation.WorkSiteNavigation.CountryNavigation.Arabic_Name : p.RecruitJobNavigation.WorkSiteNavigation.CountryNavigation.Name,

                CityName = HeaderDataProperties.CurrentLanguage ==
                Languages.Arabic ? p.RecruitJobNavigation.WorkSiteNavigation.CityNavigation.Arabic_Name : p.RecruitJobNavigation.WorkSiteNavigation.CityNavigation.Name,

                PersonalInterviewStageName = HeaderDataProperties.CurrentLanguage ==
                Languages.Arabic ? p.PersonalInterviewStagesNavigation.Arabic_Name : p.PersonalInterviewStagesNavigation.Name,

                InterviewScheduleList = p.InterviewScheduleNavigation.Select(x => new InterviewScheduleDto
                {
                    InterviewScheduleCode = x.InterviewScheduleCode,
                    JobApplyingStageCode = x.JobApplyingStageCode,
                    Date = x.Date,
                    FromTime = x.FromTime,
                    ToTime = x.ToTime,
                    IsSelected = x.IsSelected
                }).ToList()
            }).FirstOrDefault();
        }
    }
}
