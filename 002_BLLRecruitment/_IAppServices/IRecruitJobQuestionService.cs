/*
 * Declares operations on the questions attached to one recruit job: filtered and paged listing,
 * lookup, remove, and single and batch save. The four GetRecruitJob…Question reads return the same
 * DTOs as IQuestionTemplateService, each keyed by both the job-question code and the template
 * code. A count method gives the number of questions per job.
 */
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;
using DAL.Recruitment.Models;

namespace BLL.Recruitment._IAppServices
{
    public interface IRecruitJobQuestionService : ILogData
    {
        IEnumerable<RecruitJobQuestionDto> GetAll(int? questionTypeCode, int recruitJobCode);
        PagingResult<RecruitJobQuestionDto> GetAllSearch(RecruitJobQuestionSearch search);
        RecruitJobQuestionDto GetById(int id);
        int Remove(int id);
        int Save(RecruitJobQuestionDto model, int id = 0);
        /// <summary>
        /// Batch overload; a List argument selects this signature instead of the single-model Save.
        /// </summary>
        int Save(List<RecruitJobQuestionDto> models);
        /// <summary>
        /// As in GetAll, a null question type code is allowed, while the recruit job code is always
        /// given.
        /// </summary>
        IEnumerable<RecruitJobQuestionDto> GetQuestionTemplateForRecruitJob(int? questionTypeCode, int recruitJobCode);
        bool CheckRecruitJobAnswerExist(int questionTypeCode, int recruitJobQuestionCode);
        ClosedQuestionTemplateDto GetRecruitJobClosedQuestion(int recruitJobQuestionCode, int questionTemplateCode);
        NumRangeQuestionTemplateDto GetRecruitJobNumRangeQuestion(int recruitJobQuestionCode, int questionTemplateCode);
        DateRangeQuestionTemplateDto GetRecruitJobDateRangeQuestion(int recruitJobQuestionCode, int questionTemplateCode);
        MultiChoiceQuestionTemplateDto GetRecruitJobMultiChoiceQuestion(int recruitJobQuestionCode, int questionTemplateCode);
        int GetRecruitJobQuestionsCount(int recruitJobCode);
    }
}
