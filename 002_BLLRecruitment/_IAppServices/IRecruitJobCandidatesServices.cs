/*
 * Declares screening reads for a recruit job: a paged candidate search, candidate details, the
 * job's top total grade as a nullable int, its questions, a candidate's answers and name lookups.
 * It does not extend ILogData.
 */
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;
using DAL.Recruitment.Models;

namespace BLL.Recruitment._IAppServices
{
    public interface IRecruitJobCandidatesServices
    {
        IList<RecruitJobCandidatesDto> GetAll();
        PagingResult<RecruitJobCandidatesDto> GetCandidates(RecruitJobCandidatesSearchDto search);
        RecruitEmployeeDto GetCandidateDetails(int id);
        int? GetMaxTotalGrade(int recruitJobCode);
        IList<RecruitJobQuestionWithNavDto> GetLstRecruitJobQuestion(int recruitJobCode);
        List<RecruitJobAnswerDto> GetLstRecruitJobAnswer(int foreignerUserCode, int recruitJobCode);
        string GetJobName(int id);
        string GetCandidateName(int foreignerUserCode);
        /// <summary>
        /// The general type code is a nullable byte, while the evaluation status is a plain int.
        /// </summary>
        void SentEmailRecruitEvaluation(int foreignerUserCode, int applyForJobCode, byte? generalTypeCode, int evaluationStatus);
    }
}
