/*
 * Manages job offer parameter groups with the same read, search, save and remove pattern used for
 * other lookup tables. Reads throw CustomException with NotExistdata whenever nothing is found,
 * instead of returning null or an empty collection. Remove and Save first copy LogData onto the
 * unit of work and then return the result of Commit. Remove deletes after only an existence check,
 * with no test for rows that depend on the group.
 */
using AutoMapper;

using BLL.Recruitment._IAppServices;

using DAL.Recruitment.Entities;
using DAL.Recruitment;

using Models.Recruitment;
using Models.Recruitment.Resource;

using SharedKernel.Global.Dto;

using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;

using System.Collections.Generic;
using System.Linq;

namespace BLL.Recruitment.AppServices
{
    public class JobOfferParameterGroupService : IJobOfferParameterGroupService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Callers set this property before Remove or Save; those methods pass it to the unit of
        /// work.
        /// </summary>
        public LogData LogData { get; set; }

        public JobOfferParameterGroupService(IUnitOfWork unitOfWork, IMapper mapper) { _unitOfWork = unitOfWork; _mapper = mapper; }

        public IList<JobOfferParameterGroupDto> GetAll()
        {
            var data = _unitOfWork.JobOfferParameterGroupRepository.GetAll();

            // An empty table is reported as an error, the same as a null result.
            if (data is null || !data.Any())
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }

            return _mapper.Map<IList<JobOfferParameterGroupDto>>(data);
        }

        public PagingResult<JobOfferParameterGroupDto> GetAllSearch(QuickSearchDto search)
        {
            var data = _unitOfWork.JobOfferParameterGroupRepository.GetAllQueryable();

            // Filtering happens only when quick search is enabled and the text is non-empty. A row
            // matches when either its English or its Arabic name contains the text.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                data = data.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                    p => p.Name.Contains(search.SrchQuickSearch) || 
                    p.Arabic_Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            var page = data.ToPagingResult(search.PagingRequest);

            // An empty page, including a search with no matches, throws instead of returning zero
            // items.
            if (page.Items == null || !page.Items.Any())
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }

            return _mapper.Map<PagingResult<JobOfferParameterGroupDto>>(page);
        }

        public JobOfferParameterGroupDto GetById(int id)
        {
            // A group that does not exist raises NotExistdata rather than returning null.
            var data = _unitOfWork.JobOfferParameterGroupRepository.GetById(id);
            if (data != null)
            {
                return _mapper.Map<JobOfferParameterGroupDto>(data);
            }

            throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;

            // Only existence is checked before deleting; unlike job categories, no dependent rows
            // are looked up first.
            var data = _unitOfWork.JobOfferParameterGroupRepository.GetById(id);

            if (data is null)
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }

            _unitOfWork.JobOfferParameterGroupRepository.Remove(data);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// An id of 0 adds a new group, and any other id edits that row. The id parameter overrides
        /// the DTO's own JobOfferParameterGroupCode, so Save(model, 3) always updates group 3.
        /// </summary>
        public int Save(JobOfferParameterGroupDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;

            var data = _mapper.Map<JobOfferParameterGroupDto, JobOfferParameterGroup>(model);

            if (id == 0)
            {
                _unitOfWork.JobOfferParameterGroupRepository.Add(data);
            }
            else
            {
                data.JobOfferParameterGroupCode = id;
                _unitOfWork.JobOfferParameterGroupRepository.Edit(id, data);
            }

            var result = _unitOfWork.Commit();
            // After Commit, the entity's key is written back to the DTO so callers can read the
            // code of a newly created group.
            model.JobOfferParameterGroupCode = data.JobOfferParameterGroupCode;

            return result;

        }
    }
}
