/*
 * Reads, searches, saves and deletes personal interview stage records through the unit of work's
 * repository, mapping between entities and DTOs with AutoMapper. Each read treats a missing or
 * empty result as an error and throws CustomException with the no-data message instead of
 * returning nothing. The write methods first pass the caller-set LogData to the unit of work, then
 * stage the change on the repository and return the count from Commit.
 */
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using Models.Recruitment;
using Models.Recruitment.Resource;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.Linq;
using SharedKernel.Global.Dto;

namespace BLL.Recruitment.AppServices
{
    public class PersonalInterviewStagesService : IPersonalInterviewStagesService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Set by the caller before Remove or Save; both copy it onto the unit of work ahead of
        /// Commit.
        /// </summary>
        public LogData LogData { get; set; }
        public PersonalInterviewStagesService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }
        public IList<PersonalInterviewStagesDto> GetAll()
        {
            var Data = _unitOfWork.PersonalInterviewStagesRepository.GetAll();

            if (Data is null || !Data.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<IList<PersonalInterviewStagesDto>>(Data);
        }
        public PagingResult<PersonalInterviewStagesDto> GetAllSearch(QuickSearchDto search)
        {
            // WhereIf adds the filter only when quick search is on and the text is non-empty; a
            // row then matches if any of the four text fields contains the text, and the filtered
            // query is paged by the request.
            var Data = _unitOfWork.PersonalInterviewStagesRepository
                .GetAllQueryable()
                .WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                p =>   p.Arabic_Name.Contains(search.SrchQuickSearch) ||
                p.Name.Contains(search.SrchQuickSearch) ||
                      p.Subject.Contains(search.SrchQuickSearch) ||
                      p.Body.Contains(search.SrchQuickSearch)
                 )
                .AsQueryable()
                .ToPagingResult(search.PagingRequest);

            var entityWithPaging = Data.Items;
            // An empty page throws rather than returning an empty result.
            if (entityWithPaging is null || !entityWithPaging.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<PagingResult<PersonalInterviewStagesDto>>(Data);
        }
        public PersonalInterviewStagesDto GetById(int id)
        {
            var entity = _unitOfWork.PersonalInterviewStagesRepository.GetById(id);
            if (entity != null)
                return _mapper.Map<PersonalInterviewStagesDto>(entity);

            throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }
        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.PersonalInterviewStagesRepository.GetById(id);
            if (entity == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            _unitOfWork.PersonalInterviewStagesRepository.Remove(entity);
            return _unitOfWork.Commit();
        }
        public int Save(PersonalInterviewStagesDto model, int id = 0)
        {

            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<PersonalInterviewStagesDto, PersonalInterviewStages>(model);
            // An id of 0 means a new record; any other id is written over the mapped entity's code
            // so Edit targets that record.
            if (id == 0)
            {
                _unitOfWork.PersonalInterviewStagesRepository.Add(entity);
            }
            else
            {
                entity.PersonalInterviewStageCode = id;
                _unitOfWork.PersonalInterviewStagesRepository.Edit(id, entity);
            }

            var effectedRows = _unitOfWork.Commit();
            // After Commit the entity's code is copied back onto the caller's model, so the caller
            // sees the code the entity holds, including after an add.
            model.PersonalInterviewStageCode = entity.PersonalInterviewStageCode;

            return effectedRows;
        }

    }
}
