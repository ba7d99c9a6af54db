/*
 * Declares list, paged quick-search, lookup, remove and save operations for evaluation parameters,
 * plus reads of active parameters and of parameter types.
 */
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IEvaluationParameterService : ILogData
    {
        IList<EvaluationParameterDto> GetAll();
        PagingResult<EvaluationParameterDto> GetAllSearch(QuickSearchDto search);
        EvaluationParameterDto GetById(int id);
        int Remove(int id);
        int Save(EvaluationParameterDto model, int id = 0);
        IList<EvaluationParameterDto> GetActiveEvaluationParameters();
        IList<ParameterTypeDto> GetParameterTypes();
        /// <summary>
        /// The parameter type code is nullable, so callers may pass null, while the interview stage
        /// code is always required.
        /// </summary>
        IList<EvaluationParameterDto> GetEvaluationParameterForInterviewStage(int? parameterTypeCode, int personalInterviewStageCode);
    }
}
