/*
 * Handles job roles over HTTP with list, fetch, create, update, delete and quick search, each a
 * thin wrapper around IJobRoleService. Results go back through GetOk, and any exception goes to
 * the base class's GetProblem, the only awaited call. Before Save, the DTO receives an Audit stamp
 * from CreateModifyDto.CreateFactory (Insert for Post, Update for Put), and the service receives
 * LogData built from the request context. Delete sets LogData and then calls Remove.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using DALTATO.ApiCoreBase;
using DAL.Recruitment;
using BLL.Recruitment;
using SharedKernel.Global.Filters;
using SharedKernel.Global.Dto;
using SharedKernel.Global;
using DALTATO.Integration;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;
using BLL.Recruitment._IAppServices;

namespace API.Recruitment.Controllers
{
    public class JobRoleController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Each write action below writes LogData on this instance right before using it.
        /// </summary>
        private readonly IJobRoleService _appService;

        /// <summary>
        /// Only the service is stored here; the other two dependencies go to the base constructor.
        /// </summary>
        public JobRoleController(IJobRoleService appService,
            IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        #region Methods
        /// <summary>
        /// <para>PARAM_META:[true,null]</para>
        /// </summary>

        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobRolesView)]
        [HttpGet]
        public async Task<IActionResult> GetJobRole()
        {
            try
            {
                // GetAll runs synchronously; the async signature exists only so the catch block
                // can await GetProblem.
                var result = _appService.GetAll();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// Fetching a role by id is gated by JobRolesEdit.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobRolesEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                var result = _appService.GetById(id);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }


        /// <summary>
        /// Update lists both the JobRolesEdit and JobRolesSave codes in its attribute.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobRolesEdit, (int)RecruitmentPrivileges.JobRolesSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, JobRoleDto value)
        {
            // The stamp is built before the try with FillOptions.Update.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Update);
            try
            {
                // This must come before Save so the service has this request's log context.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id goes to the two-argument Save overload; Post uses the one-argument
                // form.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }


        /// <summary>
        /// Create lists JobRolesAdd together with JobRolesSave.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobRolesAdd, (int)RecruitmentPrivileges.JobRolesSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] JobRoleDto value)
        {
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Insert);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value);
                // The request DTO is sent back, including the Insert audit stamp set above.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobRolesDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The body is the HttpStatusCode.OK enum value; Remove's result is not used.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// <para>PARAM_META:[props]{"nameof" : "isOrganizational", "persianTitle" : "سازمانی", "columnName" : "IsOrganizational", "dataType" : "bool", "isRequired" : "false", "decimalPoint" : "0"}</para>
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobRolesView)]
        [Route("GetJobRoleSearch")]
        [HttpPost()]
        public async Task<IActionResult> GetJobRoleSearch(QuickSearchDto search)
        {
            try
            {
                // The QuickSearchDto goes to GetAllSearch unchanged.
                var result = _appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (Exception ex)
            {

                return await GetProblem(ex);
            }
        }
        #endregion

    }
}
