/*
 * Serves read endpoints for a recruited employee's contacts, references, experiences, educations,
 * skills, trainings and certificates. Each one takes an employeeCode from the query string and
 * returns the matching IRecruitEmployeeDataService result through the framework's Ok. Two write
 * actions, one for a foreigner user's data and one for a forgotten password, first assign the
 * service's LogData from caller details inherited from the base controller, then call the service
 * and return the received DTO through GetOk. Every action passes any exception to the awaited
 * GetProblem.
 */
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
using DALTATO.DateUtilities;

namespace API.Recruitment.Controllers
{
    public class RecruitEmployeeDataController : DALTATOControllerBaseController
    {
                /// <summary>
                /// One service instance serves all actions of this controller object. Write actions
                /// set its LogData right before calling it.
                /// </summary>
                private readonly IRecruitEmployeeDataService appService;

                /// <summary>
                /// The service is kept for the actions, while configuration and integrationManager
                /// are handed only to the base constructor.
                /// </summary>
                public RecruitEmployeeDataController(IRecruitEmployeeDataService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            this.appService = appService;
        }
        #region CRUD

        /// <summary>
        /// Returns the fixed value 5 without touching the service.
        /// </summary>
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
        /// <summary>
        /// None of the read routes below contains {employeeCode}, so the code is bound from the
        /// query string. Each read passes the service result to Ok directly, unlike the write
        /// actions, which use GetOk.
        /// </summary>
        [Route("GetRecruitEmployeeContacts"), HttpGet]
        public async Task<IActionResult> GetRecruitEmployeeContacts(int employeeCode)
        {
            try
            {
                // The collection is returned exactly as the service produced it, with no paging or
                // filtering here.
                var contacts = appService.GetRecruitEmployeeContacts(employeeCode);
                return Ok(contacts);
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
                var references = appService.GetRecruitEmployeeReferences(employeeCode);
                return Ok(references);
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
                var experiences = appService.GetRecruitEmployeeExperiances(employeeCode);
                return Ok(experiences);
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
                var educations = appService.GetRecruitEmployeeEducations(employeeCode);
                return Ok(educations);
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
                var skills = appService.GetRecruitEmployeeSkills(employeeCode);
                return Ok(skills);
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
                var trainings = appService.GetRecruitEmployeeTrainings(employeeCode);
                return Ok(trainings);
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
                var certificates = appService.GetRecruitEmployeeCertificates(employeeCode);
                return Ok(certificates);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// The route template has no {id}, so the id comes from the query string while the DTO is
        /// bound separately. No Audit is stamped on this DTO.
        /// </summary>
        [Route("EditForeignerUser"), HttpPut]
        public async Task<IActionResult> EditForeignerUser(int id, ForeignerUserDto value)
        {
            try
            {
                                // LogData is assigned first so that the following
                                // EditForeignerUser call runs with this request's caller details.
                                appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, this.MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                // The DTO comes first and the id second in this call.
                appService.EditForeignerUser(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }
        #endregion


        /// <summary>
        /// Uses POST with a reset-password DTO, and takes no id or employee code.
        /// </summary>
        [Route("ForgotPassword"), HttpPost]
        public async Task<IActionResult> ForgotPassword(ForeignerUserResetPasswordDto value)
        {
            try
            {
                                // The caller details are built from the same inherited properties
                                // as the other write actions, before the service call.
                                appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, this.MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                appService.ForgotPassword(value);
                // The response is the same DTO object that was passed to ForgotPassword.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }
    }
}
