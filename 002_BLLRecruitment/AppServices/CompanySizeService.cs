/*
 * Provides read, search, create, update and delete operations for company-size records through the
 * unit of work's CompanySizeRepository, and uses AutoMapper to convert between CompanySize
 * entities and CompanySizeDto. GetAll, GetAllSearch and GetById throw CustomException with the
 * not-exist message when they find nothing, while GetAllList returns an empty list instead. Remove
 * and Save both copy this service's LogData onto the unit of work first, then stage the change and
 * return the int that Commit gives. The unit of work receives whatever LogData holds at the time
 * of the call.
 */
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;
using Models.Recruitment.Resource;
using SharedKernel.Global.Dto;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Recruitment.AppServices
{
    public class CompanySizeService : ICompanySizeService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }

        public CompanySizeService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<CompanySizeDto> GetAll()
        {
            var entities = _unitOfWork.CompanySizeRepository.GetAll();
            // An empty table is treated as an error here, so callers get an exception rather than
            // an empty list.
            if (entities == null || !entities.Any()) throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return _mapper.Map<IList<CompanySizeDto>>(entities);
        }

        public IList<CompanySizeDto> GetAllList()
        {
            // Rows are sorted by FromSize ascending, and an empty table gives an empty list with
            // no exception.
            var entities = _unitOfWork.CompanySizeRepository.GetAllQueryable().OrderBy(p => p.FromSize).ToList();
            return _mapper.Map<IList<CompanySizeDto>>(entities);
        }

        public PagingResult<CompanySizeDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.CompanySizeRepository.GetAllQueryable();
            // The filter applies only when IsQuickSearch is true and the text is non-empty. It
            // matches on the text form of either bound: searching "5" matches a row with FromSize
            // 50 and ToSize 99, because "50" contains "5".
            query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.FromSize.ToString().Contains(search.SrchQuickSearch) || p.ToSize.ToString().Contains(search.SrchQuickSearch));

            var entities = query.ToPagingResult(search.PagingRequest);
            // The check runs on the paged Items, so any request whose page comes back empty
            // throws, not only a search with no matches.
            if (entities.Items == null || !entities.Items.Any()) throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<PagingResult<CompanySizeDto>>(entities);
        }

        public CompanySizeDto GetById(int id)
        {
            var entity = _unitOfWork.CompanySizeRepository.GetById(id);
            if (entity != null)
                return _mapper.Map<CompanySizeDto>(entity);
            throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        public int Remove(int id)
        {
            // This is set before the removal is staged, so the Commit below runs with the log data
            // of this call.
            _unitOfWork.LogData = LogData;

            var entity = _unitOfWork.CompanySizeRepository.GetById(id);
            if (entity == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            _unitOfWork.CompanySizeRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        public int Save(CompanySizeDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<CompanySizeDto, CompanySize>(model);
            // An id of 0 means insert. Any other id edits that row, and the id overrides any code
            // the DTO carried: Save(dto, 7) sets CompanySizeCode to 7 and edits row 7.
            if (id == 0)
            {
                _unitOfWork.CompanySizeRepository.Add(entity);
            }
            else
            {
                entity.CompanySizeCode = id;
                _unitOfWork.CompanySizeRepository.Edit(id, entity);
            }
            var result = _unitOfWork.Commit();
            // Copies the entity's code back into the caller's DTO after Commit; for an edit this
            // is the id that was passed in.
            model.CompanySizeCode = entity.CompanySizeCode;
            return result;
        }
    }
}
