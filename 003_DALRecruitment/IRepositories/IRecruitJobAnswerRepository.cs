/*
 * Declares reads of recruit job answers for one user and recruit job, plus a void
 * LoadQuestionTemplate that takes a RecruitJobQuestion.
 */
using DAL.Recruitment.Entities;
using DALTATO.ArchitectureBase.IRepositories;
using System;
using System.Collections.Generic;

namespace DAL.Recruitment.IRepositories
{
    public interface IRecruitJobAnswerRepository<RecruitJobAnswer> : IDisposable, IDomainRepository<RecruitJobAnswer>
    {
        List<RecruitJobAnswer> GetLstRecruitJobAnswer(int foreignerUserCode, int recruitJobCode);
        /// <summary>
        /// The argument order is the reverse of GetLstRecruitJobAnswer: recruitJobCode first, then
        /// the user code, so a swap compiles silently.
        /// </summary>
        List<RecruitJobAnswer> GetRecruitJobAnswersForUser(int recruitJobCode, int userCode);
        void LoadQuestionTemplate(RecruitJobQuestion recruitJobQuestion);
    }
}
