/*
 * Lists security users so an admin can choose who is responsible for evaluation stages, and
 * switches that responsibility for each user. GetAll applies either the detailed filters or the
 * quick-search text but never both, because each WhereIf also tests IsQuickSearch. The filtered
 * users are loaded into memory, projected to DTOs with their security group name in the current
 * language, and then paged. ToggleUserEvaluationResponsibility sets a single user's flag and
 * commits.
 */
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using Models.Recruitment;
using Models.Recruitment.Resource;
using SharedKernel.Global;
using SharedKernel.Recruitment;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Recruitment.AppServices
{
    public class ResponsibleForEvaluationStagesAppService : IResponsibleForEvaluationStagesAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public ResponsibleForEvaluationStagesAppService(
            IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }
        public PagingResult<ResponsibleForEvaluationStagesDto> GetAll(SecurityUserSearchDto securityUserSearchDto)
        {
            List<int> divisionEmployeeCodes = new List<int>();
            // The division filter is first turned into employee codes from the shared employee
            // list, because security users are matched by EmployeeCode.
            if (!string.IsNullOrEmpty(securityUserSearchDto.SrchDivitionCode))
            {
                divisionEmployeeCodes = _unitOfWork.CommonRepo.GetEmployees().
                    Where(e => e.DivisionCode == securityUserSearchDto.SrchDivitionCode).
                    Select(e => e.EmployeeCode).ToList();
            }


            return _unitOfWork.SecurityUserRepository
                .GetAllQueryable()
                .WhereIf(securityUserSearchDto.IsQuickSearch == false && securityUserSearchDto.SrchRecruitResponsibleInterview == 1, p => p.RecruitResponsibleInterview == true)
                .WhereIf(securityUserSearchDto.IsQuickSearch == false && securityUserSearchDto.SrchRecruitResponsibleInterview == 2, p => p.RecruitResponsibleInterview == false)
                .WhereIf(securityUserSearchDto.IsQuickSearch == false && !string.IsNullOrEmpty(securityUserSearchDto.SrchUserName), p => p.Name.Contains(securityUserSearchDto.SrchUserName) || p.Arabic_Name.Contains(securityUserSearchDto.SrchUserName))
                .WhereIf(securityUserSearchDto.IsQuickSearch == false && !string.IsNullOrEmpty(securityUserSearchDto.SrchDivitionCode), p => divisionEmployeeCodes.Contains(p.EmployeeCode.Value))
                .WhereIf(securityUserSearchDto.IsQuickSearch == false && securityUserSearchDto.SrchUserTypeCode != null, p => p.UserTypeCode == securityUserSearchDto.SrchUserTypeCode)
                .WhereIf(securityUserSearchDto.IsQuickSearch == false && securityUserSearchDto.SrchIsActive != null, p => p.IsActive == (securityUserSearchDto.SrchIsActive == 0 ? false : true))

                .WhereIf(securityUserSearchDto.IsQuickSearch == true && !string.IsNullOrEmpty(securityUserSearchDto.SrchQuickSearch), p => p.UserName.Contains(securityUserSearchDto.SrchQuickSearch) || p.Name.Contains(securityUserSearchDto.SrchQuickSearch) || p.Arabic_Name.Contains(securityUserSearchDto.SrchQuickSearch))
                .ToList().AsQueryable()
                .Select(s => new ResponsibleForEvaluationStagesDto
                {
                    SecurityUserCode = s.SecurityUserCode,
                    UserName = s.UserName,
                    Name = HeaderDataProperties.CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                    IsActive = s.IsActive,
                    RecruitResponsibleInterview = s.RecruitResponsibleInterview,
                    SecurityGroupName = HeaderDataProperties.CurrentLanguage == Languages.English ?
                    _unitOfWork.CommonRepo.GetSecurityGroup(s.SecurityGroupCode).Name :
                    _unitOfWork.CommonRepo.GetSecurityGroup(s.SecurityGroupCode).Arabic_Name
                })
                .ToPagingResult(securityUserSearchDto.PagingRequest);
        }
        /// <summary>
        /// Sets RecruitResponsibleInterview to isChecked and commits; an unknown user code throws
        /// CustomException.
        /// </summary>
        public int ToggleUserEvaluationResponsibility(int userCode, bool isChecked)
        {
            var securityUser = _unitOfWork.SecurityUserRepository.GetById(userCode);
            if (securityUser == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            if (isChecked)
                securityUser.RecruitResponsibleInterview = true;
            else
                securityUser.RecruitResponsibleInterview = false;

            _unitOfWork.SecurityUserRepository.Edit(securityUser);
            return _unitOfWork.Commit();
        }
    }
}
