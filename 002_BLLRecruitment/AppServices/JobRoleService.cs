/*
 * Reads, searches, saves and removes job roles through the unit of work's JobRoleRepository, using
 * AutoMapper to convert between entities and DTOs. GetAll, GetAllSearch and GetById throw
 * CustomException with NotExistdata when they find nothing. Remove and Save copy LogData onto the
 * unit of work, stage their change and return the int result of Commit. Unlike the job offer
 * parameter service, Save runs no duplicate checks before committing.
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
    public class JobRoleService : IJobRoleService,ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }

        public JobRoleService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<JobRoleDto> GetAll()
        {
            var entities = _unitOfWork.JobRoleRepository.GetAll();
            if (entities == null || !entities.Any()) throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return _mapper.Map<IList<JobRoleDto>>(entities);
        }

        public PagingResult<JobRoleDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.JobRoleRepository.GetAllQueryable();
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // The filter applies only when quick search is on and the text is non-empty, and
                // it matches a substring of Name or Arabic_Name.
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Name.Contains(search.SrchQuickSearch) || p.Arabic_Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            var entities = query.ToPagingResult(search.PagingRequest);
            // A search with no match, or a page past the last one, throws NotExistdata instead of
            // returning an empty page.
            if (entities.Items == null || !entities.Items.Any()) throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<PagingResult<JobRoleDto>>(entities);
        }

        public JobRoleDto GetById(int id)
        {
            var entity = _unitOfWork.JobRoleRepository.GetById(id);
            if (entity != null)
                return _mapper.Map<JobRoleDto>(entity);
            throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;

            var entity = _unitOfWork.JobRoleRepository.GetById(id);

            if (entity == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            _unitOfWork.JobRoleRepository.Remove(entity);

            return _unitOfWork.Commit();
        }

        public int Save(JobRoleDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<JobRoleDto, DAL.Recruitment.Entities.JobRole>(model);

            // An id of 0 adds a new role; any other id edits the role with that code, which
            // overrides any code the model carried.
            if (id == 0)
            {
                _unitOfWork.JobRoleRepository.Add(entity);
            }
            else
            {
                entity.JobRoleCode = id;
                _unitOfWork.JobRoleRepository.Edit(id, entity);
            }
            var result = _unitOfWork.Commit();
            // After Commit, the entity's code is copied back onto the caller's model, so on an add
            // the caller gets the code the entity holds once committed.
            model.JobRoleCode = entity.JobRoleCode;
            return result;
        }

    }
}
