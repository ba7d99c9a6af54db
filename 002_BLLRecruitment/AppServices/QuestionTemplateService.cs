/*
 * Manages recruitment question templates of four answer kinds (closed, numeric range, date range
 * and multiple choice) on top of the unit of work's question template repository. Generic reads,
 * search, save and removal work on the template alone, while each kind has its own get, add and
 * edit methods that also carry its answer rows. Most reads throw CustomException with the no-data
 * message when nothing is found. The kind-specific gets map the entity to a general
 * QuestionTemplateDto and then copy its fields into a kind-specific DTO. Adds attach answers to
 * the new template before one Add and Commit, and edits hand the template and its answers to a
 * kind-specific repository method.
 */
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using Models.Recruitment;
using Models.Recruitment.Resource;
using SharedKernel.Recruitment;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Recruitment.AppServices
{
    /// <summary>
    /// Question Template Service
    /// </summary>
    public class QuestionTemplateService : IQuestionTemplateService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Copied onto the unit of work by Remove and Save before they commit.
        /// </summary>
        public LogData LogData { get; set; }
        public QuestionTemplateService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #region QuestionType
        public IList<QuestionTypeListDto> GetAllQuestionTypesList()
        {
            var data = _unitOfWork.QuestionTemplateRepository.GetAllQuestionTypes();

            if (data is null || !data.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<IList<QuestionTypeListDto>>(data);
        }
        #endregion QuestionType

        #region Common
        public IList<QuestionTemplateDto> GetAll()
        {
            var data = _unitOfWork.QuestionTemplateRepository.GetAll();
            if (data is null || !data.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<IList<QuestionTemplateDto>>(data);
        }

        public PagingResult<QuestionTemplateGridDto> GetAllSearch(QuestionTemplateSearchDto search)
        {
            // Each WhereIf adds its filter only when its condition holds: menu and question type
            // when those values are given, and a match on either description when quick search is
            // on with non-empty text. Rows are then projected in the query into grid DTOs.
            // QuestionTypeName comes from the type's Name when the current language is English and
            // from Arabic_Name otherwise. The projected rows are then paged.
            var data = _unitOfWork.QuestionTemplateRepository
                .GetAllQueryable()
                .WhereIf(search.SystemMenuCode.HasValue, p => p.SystemMenuCode == search.SystemMenuCode)
                .WhereIf(search.QuestionTypeCode.HasValue, p => p.QuestionTypeCode == search.QuestionTypeCode)
                .WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                p => p.QuestionDescription.Contains(search.SrchQuickSearch) || p.QuestionDescription_Arabic.Contains(search.SrchQuickSearch))
                .AsQueryable()
                .Select(x => new QuestionTemplateGridDto
                {
                    QuestionTemplateCode = x.QuestionTemplateCode,
                    QuestionTypeCode = x.QuestionTypeCode,
                    QuestionKind = x.QuestionKind,
                    QuestionDescription = x.QuestionDescription,
                    QuestionDescription_Arabic = x.QuestionDescription_Arabic,
                    QuestionGrade = x.QuestionGrade,
                    QuestionTypeName = HeaderDataProperties.CurrentLanguage == Languages.English ? x.QuestionTypeNavigation.Name : x.QuestionTypeNavigation.Arabic_Name,
                    IsDefaultForNewJob = x.IsDefaultForNewJob,
                    IsActive = x.IsActive
                })
                .ToPagingResult(search.PagingRequest);

            var entityWithPaging = data.Items;
            // An empty page throws instead of returning an empty result.
            if (entityWithPaging is null || !entityWithPaging.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            // Returned as is, since the projection already produced grid DTOs.
            return data;
        }

        public QuestionTemplateDto GetById(int id)
        {
            var entity = _unitOfWork.QuestionTemplateRepository.GetById(id);
            if (entity != null)
                return _mapper.Map<QuestionTemplateDto>(entity);

            throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            // The template is loaded only to confirm it exists and to throw the no-data error if
            // not; the removal itself is requested by id.
            var entity = _unitOfWork.QuestionTemplateRepository.GetById(id);
            if (entity == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            _unitOfWork.QuestionTemplateRepository.Remove(id);
            return _unitOfWork.Commit();
        }

        public int Save(QuestionTemplateDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<QuestionTemplateDto, QuestionTemplate>(model);
            // The duplicate check uses the code, type and description from the model, not the id
            // argument. On a match it throws the description-exists message before anything is
            // staged.
            if (IsQuestionExist(model.QuestionTemplateCode, model.QuestionTypeCode, model.QuestionDescription) == true)
                throw new CustomException(RecruitmentCommonRes.MsgQuestionDescriptionExist);
            // 0 means add; otherwise the id is written onto the mapped entity so Edit updates that
            // template.
            if (id == 0)
            {
                _unitOfWork.QuestionTemplateRepository.Add(entity);
            }
            else
            {
                entity.QuestionTemplateCode = id;
                _unitOfWork.QuestionTemplateRepository.Edit(entity);
            }

            return _unitOfWork.Commit();
        }

        public int CanRemoveQuestionTemplate(int id)
        {
            // Passes the repository's integer result through unchanged; the service adds no
            // checks.
            return _unitOfWork.QuestionTemplateRepository.CanRemoveQuestionTemplate(id);
        }

        public List<RecruitJobQuestionDto> GetDefaultQuestionsForJob(string positionCode)
        {
            // Unlike the other reads there is no empty check: each default question is cut down to
            // its template code and grade, so an empty repository result yields an empty list.
            var defaultQuestions = _unitOfWork.QuestionTemplateRepository.GetDefaultQuestionsForJob(positionCode);
            return defaultQuestions.Select(p => new RecruitJobQuestionDto()
            {
                QuestionTemplateCode = p.QuestionTemplateCode,
                QuestionGrade = p.QuestionGrade
            }).ToList();
        }
        #endregion Common

        #region Closed Question
        public ClosedQuestionTemplateDto GetClosedQuestion(int id)
        {
            // The entity is mapped to the general DTO first, and the code and value of the first
            // closed answer are lifted into the flat closed-question DTO.
            var entity = _unitOfWork.QuestionTemplateRepository.GetById(id);
            if (entity == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            var model = _mapper.Map<QuestionTemplateDto>(entity);

            // IsQuestionUsed is true once the template has at least one RecruitJobQuestions entry;
            // every kind-specific get uses the same rule.
            return new ClosedQuestionTemplateDto()
            {
                QuestionTemplateCode = model.QuestionTemplateCode,
                QuestionDescription = model.QuestionDescription,
                QuestionDescription_Arabic = model.QuestionDescription_Arabic,
                QuestionTypeCode = model.QuestionTypeCode,
                QuestionKind = model.QuestionKind,
                QuestionGrade = model.QuestionGrade,
                ClosedAnswerCode = model.ClosedAnswers.FirstOrDefault().ClosedAnswerCode,
                AnswerValue = model.ClosedAnswers.FirstOrDefault().AnswerValue,
                IsQuestionUsed = model.RecruitJobQuestions.Any() ? true : false,
                IsDefaultForNewJob = model.IsDefaultForNewJob,
                IsActive = model.IsActive,
                SystemMenuCode = model.SystemMenuCode,
                Rec_QuestionTemplatePositions = model.Rec_QuestionTemplatePositions
            };
        }

        public int AddClosedQuestion(ClosedQuestionTemplateDto entityModel)
        {
            QuestionTemplate entity = _mapper.Map<QuestionTemplate>(entityModel);
            // The answer row is built with only its value and added to the template's
            // ClosedAnswers, so a single Add and Commit stages the template and its answer
            // together.
            var answerEntity = new ClosedAnswer() { AnswerValue = entityModel.AnswerValue };
            entity.ClosedAnswers.Add(answerEntity);

            _unitOfWork.QuestionTemplateRepository.Add(entity);
            return _unitOfWork.Commit();
        }

        public void EditClosedQuestion(ClosedQuestionTemplateDto entityModel, int id)
        {
            // The same DTO is mapped twice, once to the template and once to its closed answer,
            // and the id argument overrides the template code before the repository edits both.
            QuestionTemplate entity = _mapper.Map<QuestionTemplateDto, QuestionTemplate>(entityModel);
            var answerEntity = _mapper.Map<ClosedQuestionTemplateDto, ClosedAnswer>(entityModel);
            entity.QuestionTemplateCode = id;

            _unitOfWork.QuestionTemplateRepository.EditClosedQuestion(entity, answerEntity);
            _unitOfWork.Commit();
        }
        #endregion Closed Question

        #region Numeric Range Question
        public NumRangeQuestionTemplateDto GetNumRangeQuestion(int id)
        {
            // Uses the repository's numeric-range query rather than GetById and takes its first
            // row.
            var entity = _unitOfWork.QuestionTemplateRepository.GetNumRangeQuestion(id).FirstOrDefault();
            if (entity == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            var model = _mapper.Map<QuestionTemplateDto>(entity);

            // A template with no range answer yields 0 for the answer code, from and to, through
            // the null-conditional and ?? defaults.
            return new NumRangeQuestionTemplateDto()
            {
                QuestionTemplateCode = model.QuestionTemplateCode,
                QuestionDescription = model.QuestionDescription,
                QuestionDescription_Arabic = model.QuestionDescription_Arabic,
                QuestionTypeCode = model.QuestionTypeCode,
                QuestionKind = model.QuestionKind,
                QuestionGrade = model.QuestionGrade,
                NumRangeAnswerCode = model.NumRangeAnswers.FirstOrDefault()?.NumRangeAnswerCode ?? 0,
                FromNumber = model.NumRangeAnswers.FirstOrDefault()?.FromNumber ?? 0,
                ToNumber = model.NumRangeAnswers.FirstOrDefault()?.ToNumber ?? 0,
                IsQuestionUsed = model.RecruitJobQuestions.Any() ? true : false,
                IsDefaultForNewJob = model.IsDefaultForNewJob,
                IsActive = model.IsActive,
                SystemMenuCode = model.SystemMenuCode,
                Rec_QuestionTemplatePositions = model.Rec_QuestionTemplatePositions
            };
        }

        public int AddNumRangeQuestion(NumRangeQuestionTemplateDto entityModel)
        {
            QuestionTemplate entity = _mapper.Map<QuestionTemplate>(entityModel);
            // Missing bounds are stored as 0, so a DTO with FromNumber null and ToNumber 10 gives
            // the range 0 to 10.
            var answerEntity = new NumRangeAnswer() { FromNumber = entityModel.FromNumber ?? 0, ToNumber = entityModel.ToNumber ?? 0 };
            entity.NumRangeAnswers.Add(answerEntity);

            _unitOfWork.QuestionTemplateRepository.Add(entity);
            return _unitOfWork.Commit();
        }

        public void EditNumRangeQuestion(NumRangeQuestionTemplateDto entityModel)
        {
            // Unlike EditClosedQuestion there is no id argument; the template code comes from
            // whatever the DTO mapping puts on the entity.
            var entity = _mapper.Map<QuestionTemplateDto, QuestionTemplate>(entityModel);
            var answerEntity = _mapper.Map<NumRangeQuestionTemplateDto, NumRangeAnswer>(entityModel);

            _unitOfWork.QuestionTemplateRepository.EditNumRangeQuestion(entity, answerEntity);
            _unitOfWork.Commit();
        }
        #endregion Numeric Range Question

        #region Date Range Question
        public DateRangeQuestionTemplateDto GetDateRangeQuestion(int id)
        {
            var entity = _unitOfWork.QuestionTemplateRepository.GetById(id);
            if (entity == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            var model = _mapper.Map<QuestionTemplateDto>(entity);

            // The first date range answer supplies the answer code and the from and to dates.
            return new DateRangeQuestionTemplateDto()
            {
                QuestionTemplateCode = model.QuestionTemplateCode,
                QuestionDescription = model.QuestionDescription,
                QuestionDescription_Arabic = model.QuestionDescription_Arabic,
                QuestionTypeCode = model.QuestionTypeCode,
                QuestionKind = model.QuestionKind,
                QuestionGrade = model.QuestionGrade,
                DateRangeAnswerCode = model.DateRangeAnswers.FirstOrDefault().DateRangeAnswerCode,
                FromDate = model.DateRangeAnswers.FirstOrDefault().FromDate,
                ToDate = model.DateRangeAnswers.FirstOrDefault().ToDate,
                IsQuestionUsed = model.RecruitJobQuestions.Any() ? true : false,
                IsDefaultForNewJob = model.IsDefaultForNewJob,
                IsActive = model.IsActive,
                SystemMenuCode = model.SystemMenuCode,
                Rec_QuestionTemplatePositions = model.Rec_QuestionTemplatePositions
            };
        }

        public int AddDateRangeQuestion(DateRangeQuestionTemplateDto entityModel)
        {
            QuestionTemplate entity = _mapper.Map<QuestionTemplate>(entityModel);
            // The answer takes the DTO's dates directly and is attached to the template before the
            // single Add and Commit.
            var answerEntity = new DateRangeAnswer() { FromDate = entityModel.FromDate, ToDate = entityModel.ToDate };
            entity.DateRangeAnswers.Add(answerEntity);

            _unitOfWork.QuestionTemplateRepository.Add(entity);
            return _unitOfWork.Commit();
        }

        public void EditDateRangeQuestion(DateRangeQuestionTemplateDto entityModel)
        {
            // The code again comes from the DTO mapping; the template and its answer go to the
            // repository's date-range edit before Commit.
            var entity = _mapper.Map<QuestionTemplateDto, QuestionTemplate>(entityModel);
            var answerEntity = _mapper.Map<DateRangeQuestionTemplateDto, DateRangeAnswer>(entityModel);

            _unitOfWork.QuestionTemplateRepository.EditDateRangeQuestion(entity, answerEntity);
            _unitOfWork.Commit();
        }
        #endregion Date Range Question

        #region Multiple Choice Question
        public MultiChoiceQuestionTemplateDto GetMultiChoiceQuestion(int id)
        {
            var entity = _unitOfWork.QuestionTemplateRepository.GetById(id);
            if (entity == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            var model = _mapper.Map<QuestionTemplateDto>(entity);

            // MultiChoiceAnswers is filled from the general DTO's LstMultiChoiceAnswerModel, so
            // all answers are returned, not only the first.
            return new MultiChoiceQuestionTemplateDto()
            {
                QuestionTemplateCode = model.QuestionTemplateCode,
                QuestionDescription = model.QuestionDescription,
                QuestionDescription_Arabic = model.QuestionDescription_Arabic,
                QuestionTypeCode = model.QuestionTypeCode,
                QuestionKind = model.QuestionKind,
                QuestionGrade = model.QuestionGrade,
                MultiChoiceAnswers = model.LstMultiChoiceAnswerModel,
                IsQuestionUsed = model.RecruitJobQuestions.Any() ? true : false,
                IsDefaultForNewJob = model.IsDefaultForNewJob,
                IsActive = model.IsActive,
                SystemMenuCode = model.SystemMenuCode,
                Rec_QuestionTemplatePositions = model.Rec_QuestionTemplatePositions
            };
        }

        public int AddMultiChoiceQuestion(MultiChoiceQuestionTemplateDto entityModel)
        {

            var entity = _mapper.Map<QuestionTemplate>(entityModel);

            // The answer DTO list is mapped as a whole and replaces the template's
            // MultiChoiceAnswers collection before Add.
            var lstAnswers = _mapper.Map<List<MultiChoiceAnswer>>(entityModel.MultiChoiceAnswers);
            entity.MultiChoiceAnswers = lstAnswers;

            _unitOfWork.QuestionTemplateRepository.Add(entity);
            return _unitOfWork.Commit();
        }

        public void EditMultiChoiceQuestion(MultiChoiceQuestionTemplateDto entityModel)
        {

            var entity = _mapper.Map<QuestionTemplateDto, QuestionTemplate>(entityModel);
            // Every answer DTO is stamped with the model's template code, or 0 when that code is
            // null, before the list is mapped. This way each answer row names its parent for the
            // repository edit.
            entityModel.MultiChoiceAnswers.ForEach(p => p.QuestionTemplateCode = entityModel.QuestionTemplateCode.GetValueOrDefault());
            var lstAnswers = _mapper.Map<List<MultiChoiceAnswer>>(entityModel.MultiChoiceAnswers);

            _unitOfWork.QuestionTemplateRepository.EditMultiChoiceQuestion(entity, lstAnswers);
            _unitOfWork.Commit();
        }
        #endregion Multiple Choice Question

        /// <summary>
        /// Used by Save and also public. It passes questionTemplateCode, which may be null,
        /// together with the type and description to the repository check.
        /// </summary>
        public bool IsQuestionExist(int? questionTemplateCode, int questionTypeCode, string questionDescription)
        {
            return _unitOfWork.QuestionTemplateRepository.IsQuestionExist(questionTemplateCode, questionTypeCode, questionDescription);
        }
    }
}
