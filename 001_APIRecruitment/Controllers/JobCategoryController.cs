/*
 * Exposes job categories over HTTP: list, fetch by id, create, update, delete and quick search,
 * plus two listing routes in the External Methods region. Every action forwards to the injected
 * IJobCategoryService and wraps its return value in GetOk. Any exception goes to the base class's
 * GetProblem, which is the only awaited call in these actions. Write actions follow a fixed order:
 * the DTO gets an audit stamp built from ActionBy and ActionDate, then the service's LogData is
 * set from the request context, then Save or Remove runs.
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
    /// <summary>
    /// The base controller supplies ActionBy, ActionDate, IPAddress, MenuCode, WinUserName,
    /// IsAuditingDataEnabled, GetOk and GetProblem, which every action below uses.
    /// </summary>
    public class JobCategoryController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Each write action assigns LogData on this same service instance just before calling Save
        /// or Remove.
        /// </summary>
        private readonly IJobCategoryService _appService;

        /// <summary>
        /// configuration and integrationManager pass straight to the base class; only the service
        /// is kept here.
        /// </summary>
        public JobCategoryController(IJobCategoryService appService,
            IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        #region Methods
        /// <summary>
        /// <para>PARAM_META:[true,null]</para>
        /// </summary>

        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobCategoryView)]
        [HttpGet]
        public async Task<IActionResult> GetJobCategory()
        {
            try
            {
                // GetAll runs synchronously; the method is async only so that the catch block can
                // await GetProblem.
                var result = _appService.GetAll();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobCategoryEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                // Reading a single record is gated by the Edit privilege, not the View privilege
                // used for the list.
                var result = _appService.GetById(id);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }


        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobCategoryEdit, (int)RecruitmentPrivileges.JobCategorySave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, JobCategoryDto value)
        {
            // FillOptions.Update selects the modification side of the audit stamp; Post uses
            // FillOptions.Insert with the same user and time.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Update);
            try {
                // LogData must be set before Save so that the call sees this request's IP, user,
                // menu code, Windows user name and auditing flag.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id goes to the two-argument Save overload, while Post calls the
                // one-argument form.
                _appService.Save(value, id);
                // The same DTO object is echoed back, so the response carries the audit stamp set
                // above.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }


        /// <summary>
        /// Creating a category lists the JobCategoryEdit and JobCategorySave codes rather than an
        /// Add code.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobCategoryEdit, (int)RecruitmentPrivileges.JobCategorySave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] JobCategoryDto value)
        {
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Insert);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobCategoryDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // Remove's result is not used; the response payload is the HttpStatusCode.OK enum
                // value itself.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// <para>PARAM_META:[props]{"nameof" : "useInYears", "persianTitle" : "مقدار سال", "columnName" : "UseInYears", "dataType" : "int", "isRequired" : "false", "decimalPoint" : "0"}</para>
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobCategoryView)]
        [Route("GetJobCategorySearch")]
        [HttpPost()]
        public async Task<IActionResult> GetJobCategorySearch(QuickSearchDto search)
        {
            try
            {
                // The QuickSearchDto is forwarded unchanged, so filtering and paging happen inside
                // GetAllSearch.
                var result = _appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (Exception ex)
            {

                return await GetProblem(ex);
            }
        }
        #endregion

        #region External Methods
        /// <summary>
        /// Routes in this region carry no DALTATOPermissionAction attribute, unlike the actions
        /// above.
        /// </summary>
        [Route("GetAllJobsList")]
        [HttpGet()]
        public async Task<IActionResult> GetAllJobsList()
        {
            try
            {
                var result = _appService.GetAllJobsList();
                return GetOk(result);
            }
            catch (Exception ex)
            {

                return await GetProblem(ex);
            }
        }

        [Route("GetJobCategoryList")]
        [HttpGet()]
        public async Task<IActionResult> GetJobCategoryList()
        {
            try
            {
                // This calls the same GetAll as GetJobCategory, but under a separate route without
                // the View privilege check.
                var result = _appService.GetAll();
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
