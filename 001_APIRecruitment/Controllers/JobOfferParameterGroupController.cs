/*
 * Manages job offer parameter groups over HTTP with list, fetch by id, create, update, delete and
 * quick search. Each action forwards to the injected IJobOfferParameterGroupService and returns
 * the outcome through GetOk, while exceptions are turned into the awaited GetProblem result.
 * Create and update build an Audit object with CreateModifyDto.CreateFactory from ActionBy and
 * ActionDate, then set the service's LogData, then call Save. Delete sets LogData before calling
 * Remove. The plain list action carries no permission attribute, while every other action names a
 * privilege.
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
    public class JobOfferParameterGroupController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Each write action assigns LogData on this service instance before its Save or Remove
        /// call.
        /// </summary>
        private readonly IJobOfferParameterGroupService _appService;

        /// <summary>
        /// Configuration and the integration manager are handed to the base class; this controller
        /// keeps only the service.
        /// </summary>
        public JobOfferParameterGroupController(IJobOfferParameterGroupService appService,
            IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        #region Methods

        /// <summary>
        /// There is no DALTATOPermissionAction here, so the full list is not gated by
        /// JobOfferParameterGroupsView the way the search action is.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> GetJobOfferParameterGroup()
        {
            try
            {
                // GetAll is synchronous; only GetProblem in the catch block is awaited.
                var result = _appService.GetAll();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// Reading one group requires the Edit privilege.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferParameterGroupsEdit)]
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


        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferParameterGroupsEdit)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, JobOfferParameterGroupDto value)
        {
            // The audit stamp is built before the try with FillOptions.Update; Post builds it with
            // FillOptions.Insert.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Update);
            try
            {
                // This is set before Save so the call sees this request's IP, user, menu code,
                // Windows user name and auditing flag.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id and the body go to the two-argument Save; Post calls the
                // one-argument form.
                _appService.Save(value, id);
                // The same DTO instance is returned, now carrying the audit stamp.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }


        /// <summary>
        /// Creating a group is gated by the Add privilege alone.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferParameterGroupsAdd)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] JobOfferParameterGroupDto value)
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

        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferParameterGroupsDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // Remove's result is unused; the HttpStatusCode.OK enum value is the payload.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// <para>PARAM_META:[props]{"nameof" : "title", "persianTitle" : "عنوان", "columnName" : "Title", "dataType" : "string", "isRequired" : "false", "decimalPoint" : "0"}</para>
        /// <para>PARAM_META:[props]{"nameof" : "isActive", "persianTitle" : "فعال است", "columnName" : "IsActive", "dataType" : "bool", "isRequired" : "false", "decimalPoint" : "0"}</para>
        /// <para>PARAM_META:[props]{"nameof" : "orderNo", "persianTitle" : "شماره ترتیب", "columnName" : "OrderNo", "dataType" : "int", "isRequired" : "false", "decimalPoint" : "0"}</para>
        /// <para>PARAM_META:[props]{"nameof" : "isSystematic", "persianTitle" : "سیستمی", "columnName" : "IsSystematic", "dataType" : "bool", "isRequired" : "false", "decimalPoint" : "0"}</para>
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferParameterGroupsView)]
        [Route("GetJobOfferParameterGroupSearch")]
        [HttpPost()]
        public async Task<IActionResult> GetJobOfferParameterGroupSearch(QuickSearchDto search)
        {
            try
            {
                // The search object is forwarded as is; filtering and paging happen in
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


    }
}
