/*
 * Manages the lookup list of hiring-rejection reasons: list all, paged quick search, fetch one,
 * delete, and insert-or-update. Every read and write goes through the unit of work's
 * ReasonsRejectHiringRepository, and AutoMapper converts between entities and DTOs. A read that
 * finds nothing throws CustomException with NotExistdata; it never returns an empty result. Write
 * methods first copy the LogData property onto the unit of work, then stage the change and return
 * Commit's value.
 */
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using Models.Recruitment;
using Models.Recruitment.Resource;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.Linq;
using DAL.Recruitment.Entities;

namespace BLL.Recruitment.AppServices
{
    public class ReasonsRejectHiringService : IReasonsRejectHiringService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Set by the caller before Remove or Save, which copy it onto the unit of work ahead of
        /// Commit.
        /// </summary>
        public LogData LogData { get; set; }

        public ReasonsRejectHiringService(
            IUnitOfWork unitOfWork,
            IMapper mapper
            )
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<ReasonsRejectHiringDto> GetAll()
        {
            var reasons = _unitOfWork.ReasonsRejectHiringRepository.GetAll();

            if (reasons == null || !reasons.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<IList<ReasonsRejectHiringDto>>(reasons);
        }

        public PagingResult<ReasonsRejectHiringDto> GetAllSearch(QuickSearchDto search)
        {
            var resultQuery = _unitOfWork.ReasonsRejectHiringRepository.GetAllQueryable();

            // The filter applies only when quick search is on and the text is non-empty. A row
            // matches when either its Arabic_Name or its Name contains the text.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                resultQuery = resultQuery.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                        p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                        || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            // Paging runs after filtering, so an empty page, including a page number past the
            // last, throws below.
            var result = resultQuery.ToPagingResult(search.PagingRequest);

            if (result.Items == null || !result.Items.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<PagingResult<ReasonsRejectHiringDto>>(result);
        }

        public ReasonsRejectHiringDto GetById(int id)
        {

            var reason = _unitOfWork.ReasonsRejectHiringRepository.GetById(id);
            if (reason != null)
                return _mapper.Map<ReasonsRejectHiringDto>(reason);
            else
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            // Deletion is refused while any hiring detail still points at this reason through
            // RejectHiringCode. This check runs before the lookup, so a referenced id gets the
            // related-data message rather than NotExistdata.
            var isHiringDetailExist = _unitOfWork.HirinigDetailsRepository.GetAllQueryable().Any(p => p.RejectHiringCode == id);

            if (isHiringDetailExist)
            {
                throw new CustomException(RecruitmentCommonRes.MsgRejectHiringRelatedToHiringDetails);
            }

            var reason = _unitOfWork.ReasonsRejectHiringRepository.GetById(id);
            if (reason == null)
            {
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            }
            _unitOfWork.ReasonsRejectHiringRepository.Remove(reason);
            return _unitOfWork.Commit();
        }

        public int Save(ReasonsRejectHiringDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;
            var reason = _mapper.Map<ReasonsRejectHiring>(model);

            // An id of 0 inserts. Any other id edits that record, and the mapped entity's key is
            // forced to id, so a key sent inside the model is ignored.
            if (id == 0)
            {
                _unitOfWork.ReasonsRejectHiringRepository.Add(reason);
            }
            else
            {
                reason.RejectHiringCode = id;
                _unitOfWork.ReasonsRejectHiringRepository.Edit(id, reason);
            }

            var res = _unitOfWork.Commit();
            // Copies the key back after Commit so the caller's model holds the stored code,
            // including one assigned on insert.
            model.RejectHiringCode = reason.RejectHiringCode;
            return res;
        }
    }
}
