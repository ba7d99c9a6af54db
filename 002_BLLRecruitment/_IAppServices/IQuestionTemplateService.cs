/*
 * Declares the question template contract: list, paged grid search, lookup, remove and save. It
 * adds a get, add and edit method for each of four question kinds (closed, numeric range, date
 * range and multi-choice), each with its own DTO. Add methods return an int while edit methods
 * return nothing, and only EditClosedQuestion also takes the id separately.
 */
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IQuestionTemplateService : ILogData
    {
        IList<QuestionTemplateDto> GetAll();
        PagingResult<QuestionTemplateGridDto> GetAllSearch(QuestionTemplateSearchDto search);
        QuestionTemplateDto GetById(int id);
        int Remove(int id);
        int Save(QuestionTemplateDto model, int id = 0);
        IList<QuestionTypeListDto> GetAllQuestionTypesList();
        /// <summary>
        /// Returns an int, not a bool, so the caller reads a numeric result.
        /// </summary>
        int CanRemoveQuestionTemplate(int id);
        /// <summary>
        /// Default questions are looked up by a string position code, unlike the int codes used
        /// elsewhere.
        /// </summary>
        List<RecruitJobQuestionDto> GetDefaultQuestionsForJob(string positionCode);
        ClosedQuestionTemplateDto GetClosedQuestion(int id);
        int AddClosedQuestion(ClosedQuestionTemplateDto entityModel);
        void EditClosedQuestion(ClosedQuestionTemplateDto entityModel, int id);
        NumRangeQuestionTemplateDto GetNumRangeQuestion(int id);
        int AddNumRangeQuestion(NumRangeQuestionTemplateDto entityModel);
        void EditNumRangeQuestion(NumRangeQuestionTemplateDto entityModel);
        DateRangeQuestionTemplateDto GetDateRangeQuestion(int id);
        int AddDateRangeQuestion(DateRangeQuestionTemplateDto entityModel);
        void EditDateRangeQuestion(DateRangeQuestionTemplateDto entityModel);
        MultiChoiceQuestionTemplateDto GetMultiChoiceQuestion(int id);
        int AddMultiChoiceQuestion(MultiChoiceQuestionTemplateDto entityModel);
        void EditMultiChoiceQuestion(MultiChoiceQuestionTemplateDto entityModel);
    }
}
