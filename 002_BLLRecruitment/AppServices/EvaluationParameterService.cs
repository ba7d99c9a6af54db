/*
 * Manages evaluation parameters and their answer choices through the unit of work, using
 * AutoMapper to convert to and from DTOs. Save rejects duplicate English or Arabic names before
 * mapping. On edit, Save replaces the whole set of choices with those in the DTO and keeps the
 * stored creator and creation date. Remove deletes a parameter's choices together with the
 * parameter in one Commit. Most reads throw CustomException when nothing is found.
 * GetEvaluationParameterForInterviewStage instead returns a possibly empty list of active
 * parameters not yet linked to the given interview stage.
 */
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using Models.Recruitment;
using Models.Recruitment.Resource;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;
using System.Collections.Generic;
using System.Linq;
using DAL.Recruitment.Entities;

namespace BLL.Recruitment.AppServices
{
    public class EvaluationParameterService : IEvaluationParameterService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }
        public EvaluationParameterService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<EvaluationParameterDto> GetAll()
        {
           
            var lst = _unitOfWork.EvaluationParameterRepository.GetAll();
            if (lst == null || !lst.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return _mapper.Map<IList<EvaluationParameterDto>>(lst);
        }

        public PagingResult<EvaluationParameterDto> GetAllSearch(QuickSearchDto search)
        {
            var items = _unitOfWork.EvaluationParameterRepository.GetAllQueryable();
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
                items = items.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p =>
              p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)
                ).AsQueryable();

            var lst = items.ToPagingResult(search.PagingRequest);
            if (lst?.Items == null || !lst.Items.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<PagingResult<EvaluationParameterDto>>(lst);
        }

        public EvaluationParameterDto GetById(int id)
        {
            var item = _unitOfWork.EvaluationParameterRepository.GetById(id);

            if (item != null)
                return _mapper.Map<EvaluationParameterDto>(item);

            throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }
        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            var item = _unitOfWork.EvaluationParameterRepository.GetById(id);
            if (item == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            // The child choices are staged for deletion before the parameter itself, and both go
            // out in the same Commit, so the choices and the parameter are removed together.
            _unitOfWork.EvaluationParameterChoiceRepository.RemoveRange(_unitOfWork.EvaluationParameterChoiceRepository.GetAllQueryable().Where(p => p.EvaluationParameterCode == id).ToList());
            _unitOfWork.EvaluationParameterRepository.Remove(item);
            return _unitOfWork.Commit();
        }

        public int Save(EvaluationParameterDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;
            // Setting the code first lets ValidateDto exclude the row being edited from the
            // duplicate checks. For example, editing code 5 and keeping its name passes, but
            // reusing the name of row 7 throws.
            if (id != 0)
                model.EvaluationParameterCode = id;
            ValidateDto(model);
            var item = _mapper.Map<EvaluationParameterDto, EvaluationParameter>(model);
            if (id == 0)
            {
                _unitOfWork.EvaluationParameterRepository.Add(item);
                // On add, each choice is attached through the parent's navigation collection, so
                // it is saved with the new parameter in the same Commit. The code copied into each
                // choice is whatever the mapped entity holds before saving.
                foreach (var choice in model.EvaluationParameterChoice)
                {
                    var evalParameterChoice = new EvaluationParameterChoice
                    {
                        EvaluationParameterCode = item.EvaluationParameterCode,
                        Description = choice.Description,
                        IsTrue = choice.IsTrue
                    };
                    item.EvaluationParameterChoices.Add(evalParameterChoice);
                }
            }
            else
            {
                item.EvaluationParameterCode = id;
                // The stored row is loaded so an edit does not change who created the row or when.
                // A missing row throws before anything is staged.
                var oldItem = _unitOfWork.EvaluationParameterRepository.GetById(id)
                              ?? throw new CustomException(RecruitmentCommonRes.NotExistdata);
                item.CreatedBy = oldItem.CreatedBy;
                item.CreationDate = oldItem.CreationDate;

                // Choices are replaced wholesale: every stored choice is removed and each choice
                // in the DTO is added as a new row.
                _unitOfWork.EvaluationParameterChoiceRepository.RemoveRange(oldItem.EvaluationParameterChoices);
                foreach (var choice in model.EvaluationParameterChoice)
                {
                    var evalParameterChoice = new EvaluationParameterChoice
                    {
                        EvaluationParameterCode = oldItem.EvaluationParameterCode,
                        Description = choice.Description,
                        IsTrue = choice.IsTrue
                    };
                    _unitOfWork.EvaluationParameterChoiceRepository.Add(evalParameterChoice);
                }
                _unitOfWork.EvaluationParameterRepository.Edit(id, item);
            }

            // Everything staged above, including the choice changes, is saved by this single
            // Commit, and its count is returned.
            var returnValue = _unitOfWork.Commit();
            model.EvaluationParameterCode = item.EvaluationParameterCode;

            return returnValue;
        }

        /// <summary>
        /// Checks English name uniqueness and then Arabic name uniqueness against every other row,
        /// so the English-name message wins when both collide. On add, the DTO's own code is the
        /// one excluded.
        /// </summary>
        private void ValidateDto(EvaluationParameterDto model)
        {
            if (_unitOfWork.EvaluationParameterRepository.GetAllQueryable().Any(p => p.Name == model.Name && p.EvaluationParameterCode != model.EvaluationParameterCode))
                throw new CustomException(RecruitmentCommonRes.NameAlreadyExist);

            if (_unitOfWork.EvaluationParameterRepository.GetAllQueryable().Any(p => p.Arabic_Name == model.Arabic_Name && p.EvaluationParameterCode != model.EvaluationParameterCode))
                throw new CustomException(RecruitmentCommonRes.Arabic_NameAlreadyExist);
        }

        public IList<EvaluationParameterDto> GetActiveEvaluationParameters()
        {
            // Only rows flagged as active are returned.
            var lst = _unitOfWork.EvaluationParameterRepository.GetAllQueryable().Where(p => p.IsActive).ToList();
            if (lst == null || !lst.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return _mapper.Map<IList<EvaluationParameterDto>>(lst);
        }

        public IList<ParameterTypeDto> GetParameterTypes()
        {
            var lst = _unitOfWork.ParameterTypeRepository.GetAll();
            if (lst == null || !lst.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return _mapper.Map<IList<ParameterTypeDto>>(lst);
        }

        public IList<EvaluationParameterDto> GetEvaluationParameterForInterviewStage(int? parameterTypeCode, int personalInterviewStageCode)
        {
            // The codes of parameters already linked to the stage are gathered first so they can
            // be excluded below.
            var lstEvaluationParameterCode = _unitOfWork.EvaluationInterviewStageRepository.GetAllQueryable()
                .Where(p => p.PersonalInterviewStageCode == personalInterviewStageCode)
                .Select(p => p.EvaluationParameterCode).ToList();

            var lst = _unitOfWork.EvaluationParameterRepository.GetAllQueryable()
                .Where(p => parameterTypeCode.HasValue == false || p.ParameterTypeCode == parameterTypeCode)
                .Where(p => !lstEvaluationParameterCode.Contains(p.EvaluationParameterCode))
                .Where(p => p.IsActive)
                .Select(p => new EvaluationParameterDto
                {
                    EvaluationParameterCode = p.EvaluationParameterCode,
                    ParameterTypeCode = p.ParameterTypeCode,
                    IsActive = p.IsActive,
                    Name = p.Name,
                    Arabic_Name = p.Arabic_Name,
                }).ToList();

            // There is no empty check here: an empty list is returned instead of throwing.
            return lst;
        }
    }
}
