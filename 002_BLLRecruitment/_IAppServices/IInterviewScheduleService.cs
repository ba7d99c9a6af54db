/*
 * Declares the interview-schedule operations: a paged list of candidates to schedule, saving a
 * batch of schedules, and reading one schedule's view data by job applying stage code. It also
 * extends ILogData.
 */
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IInterviewScheduleService : ILogData
    {
        PagingResult<CandidateApplyingStagesDto> GetCandidatesForInterviewSchedule(CandidateApplyingStagesSearch search);
        void SaveInterviewSchedule(List<InterviewScheduleDto> interviewSchedules);
        InterviewScheduleViewDataDto GetInterviewSchedule(int jobApplyingStageCode);
    }
}
