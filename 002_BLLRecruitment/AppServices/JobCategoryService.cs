/*
 * Provides create, read, update, delete and search for job categories, plus a flat list of
 * positions labelled with their category names. Every read treats an empty result as an error and
 * throws CustomException with the NotExistdata message instead of returning nothing. Remove and
 * Save copy this service's LogData onto the shared unit of work before changing anything. They
 * then return whatever Commit returns. Remove also refuses to delete a category while any position
 * still points to it.
 */
using AutoMapper;

using BLL.Recruitment._IAppServices;

using DAL.Recruitment.Entities;
using DAL.Recruitment;

using Microsoft.EntityFrameworkCore;

using Models.Recruitment;
using Models.Recruitment.Resource;

using SharedKernel.Global.Dto;
using SharedKernel.Recruitment;

using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;

using System.Collections.Generic;
using System.Linq;

namespace BLL.Recruitment.AppServices
{
    public class JobCategoryService : IJobCategoryService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// The caller sets this property; Remove and Save pass it to the unit of work so changes
        /// carry it.
        /// </summary>
        public LogData LogData { get; set; }

        public JobCategoryService(IUnitOfWork unitOfWork, IMapper mapper) { _unitOfWork = unitOfWork; _mapper = mapper; }

        public IList<JobCategoryDto> GetAll()
        {
            var data = _unitOfWork.JobCategoryRepository.GetAll();

            // An empty table counts as an error here, just like a null result.
            if (data is null || !data.Any())
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }

            return _mapper.Map<IList<JobCategoryDto>>(data);
        }

        public IList<PositionDto> GetAllJobsList()
        {
            // The projection is built inside the query, and the category name is chosen by the
            // request language: Arabic gives Arabic_Name, anything else gives Name.
            var positions = _unitOfWork.PositionRepository.GetAllQueryable().Include(p => p.JobCategoryNavigation).Select(p => new PositionDto
            {
                PositionCode = p.PositionCode,
                Name = p.Name,
                Arabic_Name = p.Arabic_Name,
                JobCategoryCode = p.JobCategoryCode,
                JobCategoryName = HeaderDataProperties.CurrentLanguage ==
                Languages.Arabic ? p.JobCategoryNavigation.Arabic_Name : p.JobCategoryNavigation.Name
            }).ToList();

            // ToList never yields null, so in practice only an empty position list reaches the
            // throw.
            if (positions is null || !positions.Any())
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }

            return positions;
        }

        public PagingResult<JobCategoryDto> GetAllSearch(QuickSearchDto search)
        {
            var data = _unitOfWork.JobCategoryRepository.GetAllQueryable();

            // The filter applies only when quick search is on and the text is non-empty. It then
            // keeps rows whose English or Arabic name contains the text. Otherwise every category
            // is paged.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                data = data.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                    p => p.Name.Contains(search.SrchQuickSearch) || 
                    p.Arabic_Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            // Paging is applied to the possibly filtered query using the caller's PagingRequest.
            var page = data.ToPagingResult(search.PagingRequest);

            // A page with no items throws rather than returning an empty result, so a search with
            // no matches surfaces as an error.
            if (page.Items == null || !page.Items.Any())
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }

            return _mapper.Map<PagingResult<JobCategoryDto>>(page);
        }

        public JobCategoryDto GetById(int id)
        {
            // A missing id throws NotExistdata instead of returning null.
            var data = _unitOfWork.JobCategoryRepository.GetById(id);
            if (data != null)
            {
                return _mapper.Map<JobCategoryDto>(data);
            }

            throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;

            // The reference check runs before the existence check. An id used by a position gets
            // the related-jobs message even if the category lookup would also fail.
            if (_unitOfWork.PositionRepository.GetAllQueryable().Any(p => p.JobCategoryCode == id))
            {
                throw new CustomException(RecruitmentCommonRes.MsgJobCategoryRelatedToJobs);
            }

            var data = _unitOfWork.JobCategoryRepository.GetById(id);

            if (data is null)
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }

            _unitOfWork.JobCategoryRepository.Remove(data);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// An id of 0 means insert. Any other id updates that row, and the id overrides whatever
        /// JobCategoryCode the DTO carries. For example, Save(model, 5) sets data.JobCategoryCode
        /// to 5 and calls Edit(5, data).
        /// </summary>
        public int Save(JobCategoryDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;

            var data = _mapper.Map<JobCategoryDto, JobCategory>(model);

            if (id == 0)
            {
                _unitOfWork.JobCategoryRepository.Add(data);
            }
            else
            {
                data.JobCategoryCode = id;
                _unitOfWork.JobCategoryRepository.Edit(id, data);
            }

            var result = _unitOfWork.Commit();
            // Copying the key back after Commit lets the caller read the code assigned to a newly
            // inserted category. For an edit, it simply echoes the id passed in.
            model.JobCategoryCode = data.JobCategoryCode;

            return result;

        }
    }
}
