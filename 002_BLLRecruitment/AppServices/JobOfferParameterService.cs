/*
 * Reads, searches, pages, saves, removes and reorders job offer parameters through the unit of
 * work's JobOfferParameterRepository, using AutoMapper to convert between entities and DTOs.
 * GetAll, GetAllSearch and GetById throw CustomException with NotExistdata when they find nothing,
 * while group paging and the active list return empty results instead. Each write method first
 * copies LogData onto the shared unit of work, stages its changes in the repository and ends with
 * one Commit, whose int result it returns. Save calls ValidateEntity before committing, so a clash
 * on name, Arabic name or order within a group stops the save.
 */
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using Models.Recruitment;
using Models.Recruitment.Resource;
using SharedKernel.Global.Dto;
using SharedKernel.Recruitment;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DAL.Recruitment.Entities;

namespace BLL.Recruitment.AppServices
{
    public class JobOfferParameterService : IJobOfferParameterService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Set by the caller; each write method copies it onto the unit of work before staging any
        /// change.
        /// </summary>
        public LogData LogData { get; set; }

        public JobOfferParameterService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<JobOfferParameterDto> GetAll()
        {
            var entities = _unitOfWork.JobOfferParameterRepository.GetAll();
            if (entities == null || !entities.Any()) throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return _mapper.Map<IList<JobOfferParameterDto>>(entities);
        }

        public PagingResult<JobOfferParameterDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.JobOfferParameterRepository.GetAllQueryable();
            // The filter applies only when quick search is on and the text is non-empty, and it
            // matches a substring of either Name or Arabic_Name.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Name.Contains(search.SrchQuickSearch) || p.Arabic_Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            var entities = query.ToPagingResult(search.PagingRequest);
            // An empty page throws instead of returning an empty result, so a search with no match
            // or a page past the last one ends in NotExistdata.
            if (entities.Items == null || !entities.Items.Any()) throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<PagingResult<JobOfferParameterDto>>(entities);
        }

        public JobOfferParameterDto GetById(int id)
        {
            var entity = _unitOfWork.JobOfferParameterRepository.GetById(id);
            if (entity != null)
                return _mapper.Map<JobOfferParameterDto>(entity);
            throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;

            var entity = _unitOfWork.JobOfferParameterRepository.GetById(id);

            if (entity == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            _unitOfWork.JobOfferParameterRepository.Remove(entity);

            return _unitOfWork.Commit();
        }

        public int Save(JobOfferParameterDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<JobOfferParameterDto, JobOfferParameter>(model);

            // An id of 0 means a new record; any other value edits the record with that code.
            if (id == 0)
            {
                _unitOfWork.JobOfferParameterRepository.Add(entity);
            }
            else
            {
                // On edit, the mapped entity takes the id argument as its key, whatever code the
                // model carried.
                entity.JobOfferParameterCode = id;
                _unitOfWork.JobOfferParameterRepository.Edit(id, entity);
            }
            // Runs after the change is staged but before Commit, so a clash throws and Commit is
            // never reached.
            ValidateEntity(entity);
            var result = _unitOfWork.Commit();
            // Copies the entity's code back onto the caller's model after Commit, so on an add the
            // caller gets the code the entity holds once committed.
            model.JobOfferParameterCode = entity.JobOfferParameterCode;
            return result;
        }


        /// <summary>
        /// Runs three checks in order: Name unique among all parameters, Arabic_Name unique among
        /// all parameters, and OrderNo unique within the same group. Each check skips rows carrying
        /// the entity's own code, so an edit does not clash with itself. The first check that fails
        /// decides the message.
        /// </summary>
        public void ValidateEntity(JobOfferParameter entity)
        {
            if (_unitOfWork.JobOfferParameterRepository.GetAllQueryable().Any(p => p.Name == entity.Name && p.JobOfferParameterCode != entity.JobOfferParameterCode))
                throw new CustomException(RecruitmentCommonRes.NameAlreadyExist);
            if (_unitOfWork.JobOfferParameterRepository.GetAllQueryable().Any(p => p.Arabic_Name == entity.Arabic_Name && p.JobOfferParameterCode != entity.JobOfferParameterCode))
                throw new CustomException(RecruitmentCommonRes.Arabic_NameAlreadyExist);

            if (_unitOfWork.JobOfferParameterRepository.GetAllQueryable().Any(p => p.OrderNo == entity.OrderNo && p.JobOfferParameterCode != entity.JobOfferParameterCode && p.JobOfferParameterGroupCode == entity.JobOfferParameterGroupCode))
                throw new CustomException(RecruitmentCommonRes.OrderNoAlreadyExist);
        }

        /// <summary>
        /// Returns the next free order number in a group: the group's highest OrderNo plus one, or
        /// 1 for a group with no rows. For a group with orders 1, 2 and 5, it returns 6.
        /// </summary>
        public int GetMaxOrderNo(int jobOfferParameterGroupCode)
        {
            var query = _unitOfWork.JobOfferParameterRepository.GetAllQueryable();
            if (!query.Any(p => p.JobOfferParameterGroupCode == jobOfferParameterGroupCode))
                return 1;

            return query.Where(p => p.JobOfferParameterGroupCode == jobOfferParameterGroupCode).Select(p => p.OrderNo).Max() + 1;
        }
        
        public PagingResult<JobOfferParameterDto> GetJobOfferParameterByGroup(SearchSortingJobOfferParameterGroup searchSortingJobOfferParameterGroup)
        {
            // Ordering by OrderNo before paging keeps the pages in display order. An empty group
            // yields an empty page, not an exception.
            var result = _unitOfWork.JobOfferParameterRepository.GetAllQueryable()
                       .Where(p => p.JobOfferParameterGroupCode == searchSortingJobOfferParameterGroup.jobOfferParameterGroupCode)
                       .OrderBy(x => x.OrderNo).AsQueryable()
                      .ToPagingResult(searchSortingJobOfferParameterGroup.PagingRequest);

            return _mapper.Map<PagingResult<JobOfferParameter>, PagingResult<JobOfferParameterDto>>(result);
        }

        /// <summary>
        /// Applies a new ordering. Each DTO's OrderNo, together with the given date and user, is
        /// written to its entity, and one Commit at the end saves the batch.
        /// </summary>
        public int UpdateJobParameterSort(List<JobOfferParameterDto> lstJobOfferParameter, DateTime currentDate, int userCode)
        {
            var jobOfferParameters = _unitOfWork.JobOfferParameterRepository.GetAllQueryable();

            // Loads all referenced entities in one query by the DTOs' codes, then matches each DTO
            // to its entity in memory.
            var jobOfferParameterList = jobOfferParameters.Where(p => lstJobOfferParameter.Select(p => p.JobOfferParameterCode).ToList().Contains(p.JobOfferParameterCode)).ToList();
            foreach (var jobOfferParameter in lstJobOfferParameter)
            {

                // A DTO whose code has no stored entity throws before Commit is reached. If two
                // DTOs share a code, both update the same entity, so the later one's OrderNo wins.
                var JobOfferParameterEntity = jobOfferParameterList.Where(p => p.JobOfferParameterCode == jobOfferParameter.JobOfferParameterCode).SingleOrDefault()
                    ?? throw new CustomException(RecruitmentCommonRes.NotExistdata);
                JobOfferParameterEntity.OrderNo = jobOfferParameter.OrderNo;
                JobOfferParameterEntity.ModificationDate = currentDate;
                JobOfferParameterEntity.ModifiedBy = userCode;
                _unitOfWork.JobOfferParameterRepository.Edit(jobOfferParameter.JobOfferParameterCode.GetValueOrDefault(), JobOfferParameterEntity);
            }

            return _unitOfWork.Commit();
        }

        public List<JobOfferParameterDto> GetActiveJobOfferParameters()
        {
            // Unlike GetAll, an empty result here returns an empty list and does not throw.
            var entities = _unitOfWork.JobOfferParameterRepository.GetAllQueryable().Where(p => p.IsActive).ToList();
            return _mapper.Map<List<JobOfferParameterDto>>(entities);
        }
    }
}
