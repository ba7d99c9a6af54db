/*
 * Provides CRUD and quick search for personal interview stages, backed by
 * IPersonalInterviewStagesService. Reads delegate directly and wrap results in GetOk. Put and Post
 * first attach an audit object built by CreateModifyDto.CreateFactory, then set LogData on the
 * service and call Save: updates pass the route id, inserts pass 0. Delete sets LogData and calls
 * Remove. Every service call sits in a try block whose catch returns the awaited GetProblem
 * response.
 */
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.Recruitment;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using System;
using System.Net;
using System.Threading.Tasks;

namespace API.Recruitment.Controllers
{
    /// JobApplyStepsController
    public class JobApplyStepsController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Shared by all actions. LogData on it is reassigned before each write so the next call
        /// runs with the current request's IP address, user, menu code, Windows user name and
        /// auditing flag.
        /// </summary>
        private readonly IPersonalInterviewStagesService _appService;

        public JobApplyStepsController(IPersonalInterviewStagesService appService, IConfiguration configuration,
            IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        // GET: api/[Controller]
        [DALTATOPermissionAction(DALTATOPermissions.InterviewStages_GetAll)]
        [HttpGet]
        public async Task<IActionResult> GetPersonalInterviewStagess()
        {
            try
            {
                var dtos = _appService.GetAll();
                return GetOk(dtos);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        [DALTATOPermissionAction(DALTATOPermissions.InterviewStages_GetById)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                var dto = _appService.GetById(id);
                return GetOk(dto);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        [DALTATOPermissionAction(DALTATOPermissions.InterviewStages_GetById, DALTATOPermissions.InterviewStages_Update)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, PersonalInterviewStagesDto value)
        {
            // Created before the try with FillOptions.Update, so an exception while building it
            // bypasses GetProblem.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Update);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        [DALTATOPermissionAction(DALTATOPermissions.InterviewStages_Save, DALTATOPermissions.InterviewStages_Update)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] PersonalInterviewStagesDto value)
        {
            // FillOptions.Insert marks the audit as a creation, and it pairs with id 0 in the Save
            // call below.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Insert);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, 0);
                return GetOk(value);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        [DALTATOPermissionAction(DALTATOPermissions.InterviewStages_Destroy)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // Once Remove returns without throwing, the response body is the HttpStatusCode.OK
                // value.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }


        [DALTATOPermissionAction(DALTATOPermissions.InterviewStages_GetAll)]
        [Route("GetPersonalInterviewStagessSearch")]
        [HttpPost]
        public async Task<IActionResult> GetPersonalInterviewStagessSearch(QuickSearchDto search)
        {
            try
            {
                // Takes the same QuickSearchDto shape as the evaluation parameter search, under
                // the InterviewStages_GetAll permission shared with the list action.
                var result = _appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }
    }
}
