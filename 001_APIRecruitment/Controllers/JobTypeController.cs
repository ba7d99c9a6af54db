/*
 * Provides job type records over HTTP with list, fetch by id, create, update, delete and quick
 * search. Every action delegates to the injected IJobTypeService and wraps the result with GetOk,
 * routing exceptions to the awaited GetProblem from the base controller. Create and update first
 * attach an Audit stamp from CreateModifyDto.CreateFactory, using Insert or Update with the
 * current ActionBy and ActionDate. They then assign the service's LogData from request context and
 * call Save. Delete assigns LogData and calls Remove.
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
    public class JobTypeController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Every write action sets LogData on this instance immediately before calling Save or
        /// Remove.
        /// </summary>
        private readonly IJobTypeService _appService;

        /// <summary>
        /// The configuration and integration manager pass through to the base class.
        /// </summary>
        public JobTypeController(IJobTypeService appService,
            IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        #region Methods
        /// <summary>
        /// <para>PARAM_META:[true,null]</para>
        /// </summary>

        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobTypesView)]
        [HttpGet]
        public async Task<IActionResult> GetJobType()
        {
            try
            {
                // This is a synchronous service call; the method is async only for the awaited
                // GetProblem in the catch.
                var result = _appService.GetAll();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// Reading one job type requires JobTypesEdit rather than JobTypesView.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobTypesEdit)]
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
        /// Update lists both the JobTypesEdit and JobTypesSave codes.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobTypesEdit, (int)RecruitmentPrivileges.JobTypesSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, JobTypeDto value)
        {
            // The audit stamp uses FillOptions.Update and is created before the try block.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Update);
            try
            {
                // LogData is assigned before Save so the service sees this request's IP, user,
                // menu code and auditing flag.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Passing the route id selects the two-argument Save overload; Post calls Save
                // with the DTO only.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }


        /// <summary>
        /// Create lists JobTypesAdd together with JobTypesSave.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobTypesAdd, (int)RecruitmentPrivileges.JobTypesSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] JobTypeDto value)
        {
            // FillOptions.Insert marks this stamp as a creation, with the same user and time
            // sources as Put.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Insert);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value);
                // The response is the same DTO object, carrying the audit stamp assigned above.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobTypesDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // Remove returns nothing that is used; the HttpStatusCode.OK enum value is sent as
                // the payload.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// <para>PARAM_META:[props]{"nameof" : "isTimedOrderLimited", "persianTitle" : "سفارش های ساعتی محدود است", "columnName" : "IsTimedOrderLimited", "dataType" : "bool", "isRequired" : "false", "decimalPoint" : "0"}</para>
        /// <para>PARAM_META:[props]{"nameof" : "daysOfAdvertisement", "persianTitle" : "روزهای آگهی", "columnName" : "DaysOfAdvertisement", "dataType" : "int", "isRequired" : "false", "decimalPoint" : "0"}</para>
        /// <para>PARAM_META:[props]{"nameof" : "hourOfAdvertisement", "persianTitle" : "ساعت آگهی", "columnName" : "HourOfAdvertisement", "dataType" : "int", "isRequired" : "false", "decimalPoint" : "0"}</para>
        /// <para>PARAM_META:[props]{"nameof" : "itemsCount", "persianTitle" : "تعداد آیتم مجاز برای سفارش", "columnName" : "ItemsCount", "dataType" : "int", "isRequired" : "false", "decimalPoint" : "0"}</para>
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobTypesView)]
        [Route("GetJobTypeSearch")]
        [HttpPost()]
        public async Task<IActionResult> GetJobTypeSearch(QuickSearchDto search)
        {
            try
            {
                // The QuickSearchDto is passed through unchanged; GetAllSearch does the filtering
                // and paging.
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
