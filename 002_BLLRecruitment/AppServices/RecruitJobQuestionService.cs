/*
 * Serves the questions attached to a recruitment job as DTOs and writes them back through a shared
 * unit of work. Read methods fetch entities from the unit of work's question repository and
 * project them into DTOs, choosing Arabic or default names from the current header language. Most
 * of them throw a CustomException with the not-exist message when nothing comes back instead of
 * returning an empty result. Four getters build the closed, numeric range, date range and multiple
 * choice DTOs, each flattening one question with its template, answers and template positions.
 * Writes map DTOs to entities, hand them to the repository and return what Commit returns; Remove
 * and both Save overloads first copy LogData onto the unit of work.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using Models.Recruitment;
using Models.Recruitment.Resource;
using SharedKernel.Recruitment;
using SharedKernel.Recruitment.Enums;
using DALTATO.ExtensionMethods.Paging;
using BLL.Recruitment._IAppServices;
using DALTATO.Exceptions;
using SharedKernel.Global;

namespace BLL.Recruitment.AppServices
{
    /// <summary>
    /// Service For This Entity.
    /// </summary>
    public class RecruitJobQuestionService  : IRecruitJobQuestionService, ILogData
    {
        /// <summary>
        /// Converts between DTOs and entities for the mapped reads and every write; the results
        /// depend on the profiles it was configured with.
        /// </summary>
        private readonly IMapper _mapper;
        /// <summary>
        /// Supplies the question repository and Commit. Repository changes made here are only
        /// persisted once Commit runs, and its int result is passed back to callers.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Set by the caller and copied onto the unit of work in Remove and both Save overloads
        /// before committing; AddRange does not assign it.
        /// </summary>
        public LogData LogData { get; set; }

        public RecruitJobQuestionService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IEnumerable<RecruitJobQuestionDto> GetAll(int? questionTypeCode, int recruitJobCode)
        {
            // Filters by an optional question type and a job code, reading description and type
            // through the template navigations. ToList materializes the rows once, so the
            // emptiness check below does not run the query again. Only QuestionTypeName is
            // localized here: it takes Arabic_Name when the header language is Arabic and Name
            // otherwise, while both description fields are copied as stored.
            var model = _unitOfWork.RecruitJobQuestionRepository.GetAll(questionTypeCode, recruitJobCode)
                .Select(p => new RecruitJobQuestionDto
                {
                    RecruitJobQuestionCode = p.RecruitJobQuestionCode,
                    QuestionTemplateCode = p.QuestionTemplateCode,
                    QuestionDescription = p.QuestionTemplateNavigation.QuestionDescription,
                    QuestionDescription_Arabic = p.QuestionTemplateNavigation.QuestionDescription_Arabic,
                    QuestionTypeCode = p.QuestionTemplateNavigation.QuestionTypeCode,
                    QuestionKind = p.QuestionKind,
                    QuestionGrade = p.QuestionGrade,
                    IsMandatoryQuestion = p.IsMandatoryQuestion,
                    QuestionTypeName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ?
                                    p.QuestionTemplateNavigation.QuestionTypeNavigation.Arabic_Name :
                                    p.QuestionTemplateNavigation.QuestionTypeNavigation.Name,
                }).ToList();

            // An empty match is treated as an error, so callers get a CustomException rather than
            // an empty list.
            if (model is null || !model.Any()) throw new CustomException(RecruitmentCommonRes.NotExistdata);

            // Passes the projected list through the mapper to the same DTO type, so the final
            // shape depends on the mapper's configuration for that pair.
            return _mapper.Map<IList<RecruitJobQuestionDto>>(model);
        }

        /// <summary>
        /// Maps the DTOs to entities, queues them as new rows and commits, returning Commit's
        /// result.
        /// </summary>
        public int AddRange(List<RecruitJobQuestionDto> lstRecruitJobQuestion)
        {
            List<RecruitJobQuestion> recruitJobQuestions = _mapper.Map<List<RecruitJobQuestion>>(lstRecruitJobQuestion);
            _unitOfWork.RecruitJobQuestionRepository.AddRange(recruitJobQuestions);
            return _unitOfWork.Commit();
        }

        public IEnumerable<RecruitJobQuestionDto> GetQuestionTemplateForRecruitJob(int? questionTypeCode, int recruitJobCode)
        {
            // Here the repository yields templates, which carry QuestionTypeNavigation directly,
            // so no RecruitJobQuestionCode is set. QuestionGradeString turns a null grade into an
            // empty string and any other grade into its text, for example a grade of 5 becomes
            // "5".
            IEnumerable<RecruitJobQuestionDto> result = _unitOfWork.RecruitJobQuestionRepository.GetQuestionTemplateForRecruitJob(questionTypeCode, recruitJobCode)
                .Select(p => new RecruitJobQuestionDto
                {
                    QuestionTemplateCode = p.QuestionTemplateCode,
                    QuestionDescription = p.QuestionDescription,
                    QuestionDescription_Arabic = p.QuestionDescription_Arabic,
                    QuestionKind = p.QuestionKind,
                    QuestionGrade = p.QuestionGrade,
                    QuestionGradeString = p.QuestionGrade == null ? string.Empty : p.QuestionGrade.ToString(),
                    QuestionTypeName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ?
                                    p.QuestionTypeNavigation.Arabic_Name :
                                    p.QuestionTypeNavigation.Name
                });

            // The sequence is not materialized, so Any here and the mapping at the return each
            // enumerate the repository's result.
            if (result is null || !result.Any()) throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<IList<RecruitJobQuestionDto>>(result);
        }

        /// <summary>
        /// Delegates straight to the repository; no not-exist check, so zero comes back as is.
        /// </summary>
        public int GetRecruitJobQuestionsCount(int recruitJobCode)
        {
            return _unitOfWork.RecruitJobQuestionRepository.GetRecruitJobQuestionsCount(recruitJobCode);
        }

        /// <summary>
        /// Delegates straight to the repository and returns its flag unchanged.
        /// </summary>
        public bool CheckRecruitJobAnswerExist(int questionTypeCode, int recruitJobQuestionCode)
        {
            return _unitOfWork.RecruitJobQuestionRepository.CheckRecruitJobAnswerExist(questionTypeCode, recruitJobQuestionCode);
        }

        public ClosedQuestionTemplateDto GetRecruitJobClosedQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            // Builds the closed question view. QuestionKind.Value needs a kind on the job
            // question, and AnswerValue comes from the first closed answer only. Template
            // positions are copied as template code and position code pairs.
            var result = _unitOfWork.RecruitJobQuestionRepository.GetRecruitJobClosedQuestion(recruitJobQuestionCode, questionTemplateCode);
            ClosedQuestionTemplateDto model = new ClosedQuestionTemplateDto
            {
                QuestionTemplateCode = result.QuestionTemplateCode,
                QuestionDescription = result.QuestionTemplateNavigation.QuestionDescription,
                QuestionDescription_Arabic = result.QuestionTemplateNavigation.QuestionDescription_Arabic,
                QuestionTypeCode = result.QuestionTemplateNavigation.QuestionTypeCode,
                QuestionKind = result.QuestionKind.Value,
                QuestionGrade = result.QuestionGrade,
                IsMandatoryQuestion = result.IsMandatoryQuestion,
                AnswerValue = result.RecruitClosedAnswers.FirstOrDefault().AnswerValue,
                IsDefaultForNewJob = result.QuestionTemplateNavigation.IsDefaultForNewJob,
                IsActive = result.QuestionTemplateNavigation.IsActive,
                Rec_QuestionTemplatePositions = result.QuestionTemplateNavigation.QuestionTemplatePositions.Select(s => new QuestionTemplatePositionsDto
                {
                    QuestionTemplateCode = s.QuestionTemplateCode,
                    PositionCode = s.PositionCode
                }).ToList()
            };

            if (model is null) throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return model;
        }

        public NumRangeQuestionTemplateDto GetRecruitJobNumRangeQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            // Builds the numeric range view; FromNumber and ToNumber are both read from the first
            // range answer, so a question with several range rows shows only the first.
            var result = _unitOfWork.RecruitJobQuestionRepository.GetRecruitJobNumRangeQuestion(recruitJobQuestionCode, questionTemplateCode);
            NumRangeQuestionTemplateDto model = new NumRangeQuestionTemplateDto
            {
                QuestionTemplateCode = result.QuestionTemplateCode,
                QuestionDescription = result.QuestionTemplateNavigation.QuestionDescription,
                QuestionDescription_Arabic = result.QuestionTemplateNavigation.QuestionDescription_Arabic,
                QuestionTypeCode = result.QuestionTemplateNavigation.QuestionTypeCode,
                QuestionKind = result.QuestionKind.Value,
                QuestionGrade = result.QuestionGrade,
                IsMandatoryQuestion = result.IsMandatoryQuestion,
                FromNumber = result.RecruitNumRangeAnswers.FirstOrDefault().FromNumber,
                ToNumber = result.RecruitNumRangeAnswers.FirstOrDefault().ToNumber,
                IsDefaultForNewJob = result.QuestionTemplateNavigation.IsDefaultForNewJob,
                IsActive = result.QuestionTemplateNavigation.IsActive,
                Rec_QuestionTemplatePositions = result.QuestionTemplateNavigation.QuestionTemplatePositions.Select(s => new QuestionTemplatePositionsDto
                {
                    QuestionTemplateCode = s.QuestionTemplateCode,
                    PositionCode = s.PositionCode
                }).ToList()
            };

            if (model is null) throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return model;
        }

        public DateRangeQuestionTemplateDto GetRecruitJobDateRangeQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            // Builds the date range view the same way as the numeric one, with FromDate and ToDate
            // taken from the first date range answer.
            var result = _unitOfWork.RecruitJobQuestionRepository.GetRecruitJobDateRangeQuestion(recruitJobQuestionCode, questionTemplateCode);
            DateRangeQuestionTemplateDto model = new DateRangeQuestionTemplateDto
            {
                QuestionTemplateCode = result.QuestionTemplateCode,
                QuestionDescription = result.QuestionTemplateNavigation.QuestionDescription,
                QuestionDescription_Arabic = result.QuestionTemplateNavigation.QuestionDescription_Arabic,
                QuestionTypeCode = result.QuestionTemplateNavigation.QuestionTypeCode,
                QuestionKind = result.QuestionKind.Value,
                QuestionGrade = result.QuestionGrade,
                IsMandatoryQuestion = result.IsMandatoryQuestion,
                FromDate = result.RecruitDateRangeAnswers.FirstOrDefault().FromDate,
                ToDate = result.RecruitDateRangeAnswers.FirstOrDefault().ToDate,
                IsDefaultForNewJob = result.QuestionTemplateNavigation.IsDefaultForNewJob,
                IsActive = result.QuestionTemplateNavigation.IsActive,
                Rec_QuestionTemplatePositions = result.QuestionTemplateNavigation.QuestionTemplatePositions.Select(s => new QuestionTemplatePositionsDto
                {
                    QuestionTemplateCode = s.QuestionTemplateCode,
                    PositionCode = s.PositionCode
                }).ToList()
            };

            if (model is null) throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return model;
        }

        public MultiChoiceQuestionTemplateDto GetRecruitJobMultiChoiceQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            // Unlike the other kind getters, every multiple choice answer is copied, each with
            // both language descriptions and its IsTrue flag.
            var result = _unitOfWork.RecruitJobQuestionRepository.GetRecruitJobMultiChoiceQuestion(recruitJobQuestionCode, questionTemplateCode);
            MultiChoiceQuestionTemplateDto model = new MultiChoiceQuestionTemplateDto
            {
                QuestionTemplateCode = result.QuestionTemplateCode,
                QuestionDescription = result.QuestionTemplateNavigation.QuestionDescription,
                QuestionDescription_Arabic = result.QuestionTemplateNavigation.QuestionDescription_Arabic,
                QuestionTypeCode = result.QuestionTemplateNavigation.QuestionTypeCode,
                QuestionKind = result.QuestionKind.Value,
                QuestionGrade = result.QuestionGrade,
                IsMandatoryQuestion = result.IsMandatoryQuestion,
                MultiChoiceAnswers = result.RecruitMultiChoiceAnswers.Select(s => new MultiChoiceAnswerDto
                {
                    AnswerDescription = s.AnswerDescription,
                    AnswerDescription_Arabic = s.AnswerDescription_Arabic,
                    IsTrue = s.IsTrue
                }).ToList(),
                IsDefaultForNewJob = result.QuestionTemplateNavigation.IsDefaultForNewJob,
                IsActive = result.QuestionTemplateNavigation.IsActive,
                Rec_QuestionTemplatePositions = result.QuestionTemplateNavigation.QuestionTemplatePositions.Select(s => new QuestionTemplatePositionsDto
                {
                    QuestionTemplateCode = s.QuestionTemplateCode,
                    PositionCode = s.PositionCode
                }).ToList()
            };

            if (model is null) throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return model;
        }

        public RecruitJobQuestionDto GetRecruitJobQuestion(int recruitJobCode, int oldrecruitJobQuestionCode, bool isPrevious)
        {
            // The repository picks the question from the job code, the passed question code and
            // the isPrevious flag. In the projection below QuestionDescription is localized while
            // QuestionDescription_Arabic always holds the Arabic text, so under Arabic both fields
            // carry the same string. QuestionKind is not set in the initializer.
            var result = _unitOfWork.RecruitJobQuestionRepository.GetRecruitJobQuestion(recruitJobCode, oldrecruitJobQuestionCode, isPrevious);

            RecruitJobQuestionDto model = new RecruitJobQuestionDto
            {
                RecruitJobQuestionCode = result.RecruitJobQuestionCode,
                QuestionTemplateCode = result.QuestionTemplateCode,
                QuestionDescription = HeaderDataProperties.CurrentLanguage == Languages.Arabic ?
                                    result.QuestionTemplateNavigation.QuestionDescription_Arabic :
                                    result.QuestionTemplateNavigation.QuestionDescription,
                QuestionDescription_Arabic = result.QuestionTemplateNavigation.QuestionDescription_Arabic,
                QuestionGrade = result.QuestionGrade,
                IsMandatoryQuestion = result.IsMandatoryQuestion,
                QuestionTypeCode = result.QuestionTemplateNavigation.QuestionTypeCode,
                IsAnswerChanged = result.IsAnswerChanged,
                QuestionTypeName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ?
                                    result.QuestionTemplateNavigation.QuestionTypeNavigation.Arabic_Name :
                                    result.QuestionTemplateNavigation.QuestionTypeNavigation.Name,
            };
            // Must run after the DTO exists because it writes QuestionTemplate and may overwrite
            // QuestionKind on it.
            FillQuestionTemplate(result, model);

            return model ?? throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        /// <summary>
        /// Attaches the question's template to the DTO: the template description as stored, its
        /// kind, and its multiple choice answers, whose AnswerDescription is localized while the
        /// Arabic field and answer code are copied as is.
        /// </summary>
        private void FillQuestionTemplate(RecruitJobQuestion entity, RecruitJobQuestionDto dto)
        {
            dto.QuestionTemplate = new QuestionTemplateDto
            {
                QuestionDescription = entity.QuestionTemplateNavigation.QuestionDescription,
                QuestionKind = entity.QuestionTemplateNavigation.QuestionKind,
                LstMultiChoiceAnswerModel = entity.QuestionTemplateNavigation.MultiChoiceAnswers
                .Select(k => new MultiChoiceAnswerDto
                {
                    AnswerDescription = HeaderDataProperties.CurrentLanguage == Languages.Arabic ?
                                    k.AnswerDescription_Arabic : k.AnswerDescription,
                    AnswerDescription_Arabic = k.AnswerDescription_Arabic,
                    MultiChoiceAnswerCode = k.MultiChoiceAnswerCode,
                    IsTrue = k.IsTrue
                }).ToList(),
            };

            // Only when IsAnswerChanged is set does the DTO take the template's QuestionKind;
            // otherwise QuestionKind keeps whatever value the initializer in GetRecruitJobQuestion
            // left, which is its default.
            if (entity.IsAnswerChanged)
            {
                dto.QuestionKind = entity.QuestionTemplateNavigation.QuestionKind;
            }
        }

        public PagingResult<RecruitJobQuestionDto> GetAllSearch(RecruitJobQuestionSearch search)
        {
            // Search and paging happen in the repository; a page with no items raises the
            // not-exist exception, and the whole PagingResult, items and paging data, is converted
            // by the mapper.
            PagingResult<RecruitJobQuestion> model = _unitOfWork.RecruitJobQuestionRepository.GetAllPaged(search);
            if (model.Items is null || !model.Items.Any()) throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return _mapper.Map<PagingResult<RecruitJobQuestionDto>>(model);
        }

        /// <inheritdoc/>
        public RecruitJobQuestionDto GetById(int id)
        {
            // A null lookup raises the not-exist exception; otherwise the entity is mapped to the
            // DTO.
            var model = _unitOfWork.RecruitJobQuestionRepository.GetById(id);
            if (model != null)
            {
                return _mapper.Map<RecruitJobQuestionDto>(model);
            }
            else
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }
        }

        /// <inheritdoc/>
        public int Remove(int id)
        {
            // Assigned before any repository work so the value is on the unit of work when Commit
            // runs.
            _unitOfWork.LogData = LogData;

            // The lookup comes first so an unknown id gives the not-exist exception; the
            // repository is only asked to remove an id that was found.
            var RecruitJobQuestion = _unitOfWork.RecruitJobQuestionRepository.GetById(id);
            if (RecruitJobQuestion is null)
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }
            else
            {
                // Removes by id rather than the loaded entity, then commits and returns Commit's
                // result.
                _unitOfWork.RecruitJobQuestionRepository.Remove(id);
                return _unitOfWork.Commit();
            }
        }

        /// <inheritdoc/>
        public int Save(List<RecruitJobQuestionDto> models)
        {
            // Does the same map, add and commit as AddRange, with LogData set on the unit of work
            // first.
            _unitOfWork.LogData = LogData;
            var model = _mapper.Map<List<RecruitJobQuestionDto>, List<RecruitJobQuestion>>(models);
            _unitOfWork.RecruitJobQuestionRepository.AddRange(model);
            return _unitOfWork.Commit();
        }

        public int Save(RecruitJobQuestionDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;

            // The id argument replaces any code carried in the DTO; for example Save(dto, 12)
            // sends an entity with RecruitJobQuestionCode 12 whatever dto held, and omitting it
            // sends 0.
            var recruitJobQuestion = _mapper.Map<RecruitJobQuestionDto, RecruitJobQuestion>(model);
            recruitJobQuestion.RecruitJobQuestionCode = id;
            // The mapped entity goes to the repository's UpdateQuestionAnswer, and nothing is
            // persisted until the Commit that follows.
            _unitOfWork.RecruitJobQuestionRepository.UpdateQuestionAnswer(recruitJobQuestion);
            return _unitOfWork.Commit();
        }
    }

}
