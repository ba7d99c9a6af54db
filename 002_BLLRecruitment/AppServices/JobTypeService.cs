/*
 * Reads, searches, saves and removes job types through the unit of work's JobTypeRepository, using
 * AutoMapper to map entities to and from DTOs. Lookups that find nothing throw CustomException
 * with NotExistdata instead of returning empty results. Both write methods hand LogData to the
 * unit of work before staging their change and return the int result of Commit. Save accepts the
 * model without any duplicate checks.
 */
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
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
    public class JobTypeService : IJobTypeService,ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }

        public JobTypeService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<JobTypeDto> GetAll()
        {
            var entities = _unitOfWork.JobTypeRepository.GetAll();
            if (entities == null || !entities.Any()) throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return _mapper.Map<IList<JobTypeDto>>(entities);
        }

        public PagingResult<JobTypeDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.JobTypeRepository.GetAllQueryable();
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // Filtering happens only when quick search is enabled with non-empty text, and it
                // keeps rows whose Name or Arabic_Name contains that text.
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Name.Contains(search.SrchQuickSearch) || p.Arabic_Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            var entities = query.ToPagingResult(search.PagingRequest);
            // No matching rows on the requested page leads to NotExistdata rather than an empty
            // result.
            if (entities.Items == null || !entities.Items.Any()) throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<PagingResult<JobTypeDto>>(entities);
        }

        public JobTypeDto GetById(int id)
        {
            var entity = _unitOfWork.JobTypeRepository.GetById(id);
            if (entity != null)
                return _mapper.Map<JobTypeDto>(entity);
            throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;

            var entity = _unitOfWork.JobTypeRepository.GetById(id);

            if (entity == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            _unitOfWork.JobTypeRepository.Remove(entity);

            return _unitOfWork.Commit();
        }

        public int Save(JobTypeDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<JobTypeDto, DAL.Recruitment.Entities.JobType>(model);

            // An id of 0 adds a new type; a non-zero id forces that code onto the entity and edits
            // the stored type.
            if (id == 0)
            {
                _unitOfWork.JobTypeRepository.Add(entity);
            }
            else
            {
                entity.JobTypeCode = id;
                _unitOfWork.JobTypeRepository.Edit(id, entity);
            }
            var result = _unitOfWork.Commit();
            // Writes the entity's code back to the model after Commit, so a caller that added a
            // type can read its code from the model.
            model.JobTypeCode = entity.JobTypeCode;
            return result;
        }

    }
}
