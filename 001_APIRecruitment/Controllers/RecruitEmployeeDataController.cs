using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.Recruitment;
using SharedKernel.Global;
using SharedKernel.Global.Filters;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using System; 
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using static SharedKernel.Global.Dto.CreateModifyDto;
using System.Threading.Tasks;
using DALTATO.ExtensionMethods.DateUtiliy;

namespace API.Recruitment.Controllers
{
    public class RecruitEmployeeDataController : DALTATOControllerBaseController
    {
                private readonly IRecruitEmployeeDataService appService;

                public RecruitEmployeeDataController(IRecruitEmployeeDataService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            this.appService = appService;
        }
        #region CRUD

        [HttpGet]
                public async Task<IActionResult> Get()
        {
            try
            {
                return Ok(5);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }
        [Route("GetRecruitEmployeeContacts"), HttpGet]
        public async Task<IActionResult> GetRecruitEmployeeContacts(int employeeCode)
        {
            try
            {
                var uu = appService.GetRecruitEmployeeContacts(employeeCode);
                return Ok(uu);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("GetRecruitEmployeeReferences"), HttpGet]
        public async Task<IActionResult> GetRecruitEmployeeReferences(int employeeCode)
        {
            try
            {
                var uu = appService.GetRecruitEmployeeReferences(employeeCode);
                return Ok(uu);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("GetRecruitEmployeeExperiances"), HttpGet]
        public async Task<IActionResult> GetRecruitEmployeeExperiances(int employeeCode)
        {
            try
            {
                var uu = appService.GetRecruitEmployeeExperiances(employeeCode);
                return Ok(uu);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("GetRecruitEmployeeEducations"), HttpGet]
        public async Task<IActionResult> GetRecruitEmployeeEducations(int employeeCode)
        {
            try
            {
                var uu = appService.GetRecruitEmployeeEducations(employeeCode);
                return Ok(uu);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("GetRecruitEmployeeSkills"), HttpGet]
        public async Task<IActionResult> GetRecruitEmployeeSkills(int employeeCode)
        {
            try
            {
                var uu = appService.GetRecruitEmployeeSkills(employeeCode);
                return Ok(uu);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("GetRecruitEmployeeTrainings"), HttpGet]
        public async Task<IActionResult> GetRecruitEmployeeTrainings(int employeeCode)
        {
            try
            {
                var uu = appService.GetRecruitEmployeeTrainings(employeeCode);
                return Ok(uu);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("GetRecruitEmployeeCertificates"), HttpGet]
        public async Task<IActionResult> GetRecruitEmployeeCertificates(int employeeCode)
        {
            try
            {
                var uu = appService.GetRecruitEmployeeCertificates(employeeCode);
                return Ok(uu);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("EditForeignerUser"), HttpPut]
        public async Task<IActionResult> EditForeignerUser(int id, ForeignerUserDto value)
        {
            try
            {
                                ((ILogData)appService).LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, this.MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                appService.EditForeignerUser(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }
        #endregion


        [Route("ForgotPassword"), HttpPost]
        public async Task<IActionResult> ForgotPassword(ForeignerUserResetPasswordDto value)
        {
            try
            {
                                ((ILogData)appService).LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, this.MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                appService.ForgotPassword(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }
    }
}
