/*
 * Serves job offer parameters over HTTP with the usual list, fetch, create, update, delete and
 * quick search. Extra routes return the highest order number in a group, read a group's parameters
 * for sorting, save a new sort order and list active parameters. Every action calls the injected
 * IJobOfferParameterService and returns its result through GetOk, sending exceptions to the
 * awaited GetProblem. Audit values are written directly onto the DTO's CreatedBy/CreationDate or
 * ModifiedBy/ModificationDate fields inside the try, rather than through an Audit object. Write
 * actions set the service's LogData before the call; the sort update also receives ActionDate and
 * ActionBy as arguments.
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
    public class JobOfferParameterController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Each write action below assigns LogData on this instance just before the call that uses
        /// it.
        /// </summary>
        private readonly IJobOfferParameterService _appService;

        public JobOfferParameterController(IJobOfferParameterService appService,
            IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        #region Methods
        /// <summary>
        /// <para>PARAM_META:[true,null]</para>
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferParametersView)]
        [HttpGet]
        public async Task<IActionResult> GetJobOfferParameter()
        {
            try
            {
                // This is a synchronous call; the async signature exists only so the catch block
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
        /// Fetching one parameter requires the Edit privilege.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferParametersEdit)]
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
        /// Update names only JobOfferParametersEdit; no separate Save code is listed in the
        /// attribute.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferParametersEdit)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, JobOfferParameterDto value)
        {
            try
            {
                // Only the modification fields are filled on update; CreatedBy and CreationDate
                // stay as they arrived in the request body.
                value.ModifiedBy = ActionBy;
                value.ModificationDate = ActionDate;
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


        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferParametersAdd)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] JobOfferParameterDto value)
        {
            try
            {
                // The creation fields are set inside the try, so a null body raises an exception
                // that the catch hands to GetProblem.
                value.CreatedBy = ActionBy;
                value.CreationDate = ActionDate;
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // LogData was assigned on the line above, so Save sees this request's context.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferParametersDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // Remove's result is not used; the payload is the HttpStatusCode.OK enum value.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// <para>PARAM_META:[props]{"nameof" : "orderNo", "persianTitle" : "شماره ترتیب", "columnName" : "OrderNo", "dataType" : "int", "isRequired" : "false", "decimalPoint" : "0"}</para>
        /// <para>PARAM_META:[props]{"nameof" : "isObjectionCountInc", "persianTitle" : "مشمول افزایش تعداد اعتراض", "columnName" : "IsObjectionCountInc", "dataType" : "bool", "isRequired" : "false", "decimalPoint" : "0"}</para>
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferParametersView)]
        [Route("GetJobOfferParameterSearch")]
        [HttpPost()]
        public async Task<IActionResult> GetJobOfferParameterSearch(QuickSearchDto search)
        {
            try
            {
                // The QuickSearchDto is forwarded unchanged; filtering and paging happen in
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
        /// This route has no permission attribute, and jobOfferParameterGroupCode binds from the
        /// query string because the route template has no placeholder for it.
        /// </summary>
        [HttpGet()]
        [Route("GetMaxOrderNo")]
        public async Task<IActionResult> GetMaxOrderNo(int jobOfferParameterGroupCode)
        {
            try
            {
                var result = _appService.GetMaxOrderNo(jobOfferParameterGroupCode);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// Reading for the sort screen uses its own SortingView privilege, separate from
        /// JobOfferParametersView.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferParametersSortingView)]
        [Route("SortingJobGroupParameter_Read")]
        [HttpPost()]
        public async Task<IActionResult> SortingJobGroupParameter_Read(SearchSortingJobOfferParameterGroup searchSortingJobOfferParameterGroup)
        {
            try
            {
                // The whole search object is passed on, so which group is read depends on how the
                // service uses its fields.
                var result = _appService.GetJobOfferParameterByGroup(searchSortingJobOfferParameterGroup);
                return GetOk(result);
            }
            catch (Exception ex)
            {

                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// Saving a client-supplied order for a whole list of parameters takes a single call and
        /// requires the SortingSave privilege.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferParametersSortingSave)]
        [Route("UpdateSorting")]
        [HttpPost()]
        public async Task<IActionResult> UpdateSorting([FromBody]System.Collections.Generic.List<JobOfferParameterDto> lstJobOfferParameter)
        {
            try
            {
                // LogData is set first; ActionDate and ActionBy are then passed as arguments
                // because no audit fields are written onto the list items here, unlike in Put and
                // Post.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Unlike Save, this call returns a value, and that value becomes the response
                // body.
                var result = _appService.UpdateJobParameterSort(lstJobOfferParameter, ActionDate, ActionBy);
                return GetOk(result);
            }
            catch (Exception ex)
            {

                return await GetProblem(ex);
            }
        }


        [Route("GetActiveJobOfferParameters")]
        [HttpGet()]
        public async Task<IActionResult> GetActiveJobOfferParameters()
        {
            try
            {
                // This route also has no permission attribute; which parameters count as active is
                // decided inside the service.
                var result = _appService.GetActiveJobOfferParameters();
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
