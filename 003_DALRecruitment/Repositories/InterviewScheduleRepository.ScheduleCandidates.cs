/*
 * Lists candidates ready for interview scheduling. It reuses Search and ToModel from
 * CandidateApplyingStagesRepository, keeps stages that were sent both an invitation and to the
 * manager, and returns the query unexecuted.
 */
using DAL.Recruitment.Models;
using System.Linq;

namespace DAL.Recruitment.Repositories
{
    internal partial class InterviewScheduleRepository
    {
        public IQueryable<CandidateApplyingStagesModel> GetCandidatesForInterviewSchedule(CandidateApplyingStagesSearchDto search)
        {
            var query = CandidateApplyingStagesRepository.Search(_context, search).Where(p => p.SendInvetation && p.SendToManger);
            return CandidateApplyingStagesRepository.ToModel(_context, query);
        }
    }
}
