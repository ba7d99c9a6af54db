/*
 * Reads, searches, adds, edits and deletes endorsement records through the injected unit of work,
 * using AutoMapper to convert between RecEndorsement entities and EndorsementDto. Each read that
 * finds nothing throws CustomException with the not-exist message instead of returning null or an
 * empty list. Remove and Save copy the LogData property onto the unit of work before staging
 * changes, so a caller sets LogData before calling them for it to reach Commit.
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
    public class EndorsementService : IEndorsementService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }
        public EndorsementService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<EndorsementDto> GetAll()
        {
           
            var lst = _unitOfWork.EndorsementRepository.GetAll();
            if (lst == null || !lst.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return _mapper.Map<IList<EndorsementDto>>(lst);
        }

        public PagingResult<EndorsementDto> GetAllSearch(QuickSearchDto search)
        {
            var items = _unitOfWork.EndorsementRepository.GetAllQueryable();
            // Quick search is an exact match on the string form of either endorsement text, not a
            // substring match; for example, searching "Ab" does not find "Abc".
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
                items = items.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p =>
              p.Arabic_Endorsement.ToString() == search.SrchQuickSearch || p.Endorsement.ToString() == search.SrchQuickSearch
                ).AsQueryable();

            var lst = items.ToPagingResult(search.PagingRequest);
            // An empty page also throws, and that includes a request for a page past the last one.
            if (lst?.Items == null || !lst.Items.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<PagingResult<EndorsementDto>>(lst);
        }

        public EndorsementDto GetById(int id)
        {
            var item = _unitOfWork.EndorsementRepository.GetById(id);

            if (item != null)
                return _mapper.Map<EndorsementDto>(item);

            throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }
        public EndorsementDto GetFirstEndorsement()
        {
            // No ordering is applied, so which row counts as first depends on the store's default
            // order.
            var item = _unitOfWork.EndorsementRepository.GetAllQueryable().FirstOrDefault();
            if (item != null)
                return _mapper.Map<EndorsementDto>(item);

            throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }
        public int Remove(int id)
        {
            // Set before the delete is staged, so Commit runs with the caller's LogData.
            _unitOfWork.LogData = LogData;
            var item = _unitOfWork.EndorsementRepository.GetById(id);
            if (item == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            _unitOfWork.EndorsementRepository.Remove(item);
            return _unitOfWork.Commit();
        }

        public int Save(EndorsementDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;
            var item = _mapper.Map<EndorsementDto, RecEndorsement>(model);
            if (id == 0)
            {
                _unitOfWork.EndorsementRepository.Add(item);
            }
            else
            {
                // The entity key is forced to the id argument, which overrides whatever code the
                // DTO carried.
                item.EndorsementCode = id;
                _unitOfWork.EndorsementRepository.Edit(id, item);
            }

            var returnValue = _unitOfWork.Commit();
            // Writes the saved entity's code back into the caller's DTO. On edit this is id; on
            // add it is the value the entity holds after Commit.
            model.EndorsementCode = item.EndorsementCode;
            return returnValue;
        }
    }
}
