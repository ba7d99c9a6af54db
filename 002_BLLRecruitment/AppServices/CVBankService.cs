/*
 * Application service for the candidate CV bank: it reads, searches, saves and removes
 * RecruitEmployee records through the unit of work, and pages a job's applications. Reads project
 * straight to DTOs with ProjectTo or Select, so mapping and the language choice become part of the
 * query. Every read throws CustomException with NotExistdata instead of returning an empty result.
 * Writes first hand LogData to the unit of work, then stage the change and return what Commit
 * returns.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;
using Models.Recruitment.Resource;
using SharedKernel.Recruitment;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Recruitment.AppServices
{
    public class CVBankService : ICVBankService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// The service never sets this itself; Remove and Save copy whatever was assigned onto the
        /// unit of work before committing.
        /// </summary>
        public LogData LogData { get; set; }

        public CVBankService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<RecruitEmployeeDto> GetAll()
        {
            // ToList runs the projected query; an empty table throws rather than giving an empty
            // list.
            var dtos = _unitOfWork.CVBankRepository.GetAllQueryable().ProjectTo<RecruitEmployeeDto>(_mapper.ConfigurationProvider).ToList();
            if (!dtos.Any()) throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return dtos;
        }

        public PagingResult<RecruitEmployeeDto> GetAllSearch(CVBankSearchDto search)
        {
            // This applications query is referenced only inside the position, category, work site
            // and role predicates below.
            var applies = _unitOfWork.ApplyForJobsRepository.GetCandidatesSearch();
            // Quick search needs IsQuickSearch true and non-empty text, and matches the English
            // name, Arabic name, email or identity number by substring. The other criteria are
            // guarded by their search field being set, and together they combine with AND. A
            // position matches either a RecruitEmployeeUndeclaredPositions row with that code or
            // an application by the same foreigner user to a job with that position. Category,
            // work site and role match only through such applications.
            var query = _unitOfWork.CVBankRepository.GetAllQueryable()
                .WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.ForeignerUserNavigation.Name.Contains(search.SrchQuickSearch)
                    || p.ForeignerUserNavigation.Arabic_Name.Contains(search.SrchQuickSearch) || p.ForeignerUserNavigation.Email.Contains(search.SrchQuickSearch) || p.IdentityNumber.Contains(search.SrchQuickSearch))
                .WhereIf(search.SrchNationalityCode != null, p => p.NationalityCode == search.SrchNationalityCode)
                .WhereIf(search.SrchCountryCode != null, p => p.CountryCode == search.SrchCountryCode)
                .WhereIf(search.SrchCityCode != null, p => p.CityCode == search.SrchCityCode)
                .WhereIf(search.SrchVisaStatusCode != null, p => p.VisaStatusCode == search.SrchVisaStatusCode)
                .WhereIf(search.SrchMaritalCode != null, p => p.MaritalCode == search.SrchMaritalCode)
                .WhereIf(search.SrchMilitaryCode != null, p => p.MilitaryCode == search.SrchMilitaryCode)
                .WhereIf(!string.IsNullOrEmpty(search.SrchPositionCode), p => p.RecruitEmployeeUndeclaredPositions.Any(x => x.PositionCode == search.SrchPositionCode)
                    || applies.Any(a => a.ForeignerUserCode == p.ForeignerUserCode && a.RecruitJobNavigation.PositionCode == search.SrchPositionCode))
                .WhereIf(search.SrchJobCategoryCode != null, p => applies.Any(a => a.ForeignerUserCode == p.ForeignerUserCode && a.RecruitJobNavigation.JobCategoryCode == search.SrchJobCategoryCode))
                .WhereIf(search.SrchWorkSiteCode != null, p => applies.Any(a => a.ForeignerUserCode == p.ForeignerUserCode && a.RecruitJobNavigation.WorkSiteCode == search.SrchWorkSiteCode))
                .WhereIf(search.SrchJobRoleCode != null, p => applies.Any(a => a.ForeignerUserCode == p.ForeignerUserCode && a.RecruitJobNavigation.JobRoleCode == search.SrchJobRoleCode));

            // Ordering by RecruitEmployeeCode before paging keeps page contents stable between
            // requests; any page that comes back with no items throws NotExistdata.
            var result = query.OrderBy(p => p.RecruitEmployeeCode).ProjectTo<RecruitEmployeeDto>(_mapper.ConfigurationProvider).ToPagingResult(search.PagingRequest);
            if (result.Items == null || !result.Items.Any()) throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return result;
        }

        public RecruitEmployeeDto GetById(int id)
        {
            var entity = _unitOfWork.CVBankRepository.GetById(id);
            if (entity != null)
                return _mapper.Map<RecruitEmployeeDto>(entity);
            throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        /// <summary>
        /// The existence check makes a missing id raise NotExistdata before Remove is reached; the
        /// return value is Commit's count.
        /// </summary>
        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;

            if (_unitOfWork.CVBankRepository.GetById(id) == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            _unitOfWork.CVBankRepository.Remove(id);
            return _unitOfWork.Commit();
        }

        public int Save(RecruitEmployeeDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<RecruitEmployeeDto, RecruitEmployee>(model);
            // An id of 0 means insert; any other id updates that row and overrides whatever code
            // the mapped DTO carried. Afterwards the entity's code is copied back into the model,
            // so the caller can read it from model.RecruitEmployeeCode.
            if (id == 0)
            {
                _unitOfWork.CVBankRepository.Add(entity);
            }
            else
            {
                entity.RecruitEmployeeCode = id;
                _unitOfWork.CVBankRepository.Edit(id, entity);
            }
            var result = _unitOfWork.Commit();
            model.RecruitEmployeeCode = entity.RecruitEmployeeCode;
            return result;
        }

        public PagingResult<ApplyForJobDto> GetCandidatesAppliedJobsByRecJob(RecruitJobCandidatesSearchDto search)
        {
            // Newest submissions come first. A null TotalGrade becomes 0, and stage and candidate
            // names follow the current request language.
            var result = _unitOfWork.CVBankRepository.GetCandidatesAppliedJobsByRecJob(search)
                .OrderByDescending(p => p.SubmissionDate)
                .Select(p => new ApplyForJobDto
                {
                    ApplyForJobCode = p.ApplyForJobCode,
                    RecruitJobCode = p.RecruitJobCode,
                    ForeignerUserCode = p.ForeignerUserCode,
                    IsSubmitted = p.IsSubmitted,
                    SubmissionDate = p.SubmissionDate,
                    TotalGrade = p.TotalGrade ?? 0,
                    EvaluationStatus = p.EvaluationStatus,
                    PersonalInterviewStageCode = p.PersonalInterviewStageCode,
                    PassedStages = p.PassedStages,
                    HaveOffers = p.HaveOffers,
                    IsHired = p.IsHired,
                    PersonalInterviewStageName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.PersonalInterviewStagesNavigation.Arabic_Name : p.PersonalInterviewStagesNavigation.Name,
                    CandidateName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.ForeignerUserNavigation.Arabic_Name : p.ForeignerUserNavigation.Name,
                    PositionCode = p.RecruitJobNavigation.PositionCode,
                    NewEmployeesRequestCode = p.RecruitJobNavigation.NewEmployeesRequestCode
                }).ToPagingResult(search.PagingRequest);

            if (result.Items == null || !result.Items.Any()) throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return result;
        }
    }
}
