/*
 * Manages evaluation parameters through IEvaluationParameterService: CRUD by id, a quick search,
 * and lookups for active parameters, parameter types and the parameters tied to an interview
 * stage. Each action delegates to the service, wraps the result in GetOk, and turns any exception
 * into the awaited GetProblem response. Writes fill audit fields on the DTO from the base class's
 * ActionBy and ActionDate. They then assign LogData on the shared service instance before calling
 * Save or Remove, so each write is preceded by log data for the current request.
 */
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.Recruitment;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using System;
using System.Net;
using System.Threading.Tasks;

namespace API.Recruitment.Controllers
{
    /// EvaluationParameterController
    public class EvaluationParameterController : DALTATOControllerBaseController
    {
        private readonly IEvaluationParameterService _appService;

        public EvaluationParameterController(IEvaluationParameterService appService, IConfiguration configuration,
            IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        // GET: api/[Controller]
        [DALTATOPermissionAction(DALTATOPermissions.EvaluationParameters_GetAll)]
        [HttpGet]
        public async Task<IActionResult> GetEvaluationParameters()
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

        [DALTATOPermissionAction(DALTATOPermissions.EvaluationParameters_GetById)]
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

        [DALTATOPermissionAction(DALTATOPermissions.EvaluationParameters_GetById, DALTATOPermissions.EvaluationParameters_Update)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, EvaluationParameterDto value)
        {
            try
            {
                // Only the modification fields are set here, and creation fields are left as the
                // client sent them.
                value.ModifiedBy = ActionBy;
                value.ModificationDate = ActionDate;
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Passing the route id separates this update from Post, which calls the same Save
                // with 0.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        [DALTATOPermissionAction(DALTATOPermissions.EvaluationParameters_Save, DALTATOPermissions.EvaluationParameters_Update)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] EvaluationParameterDto value)
        {
            try
            {
                // Creation fields replace whatever the client supplied. The attribute above lists
                // both the Save and the Update permission for this action.
                value.CreatedBy = ActionBy;
                value.CreationDate = ActionDate;
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, 0);
                return GetOk(value);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        [DALTATOPermissionAction(DALTATOPermissions.EvaluationParameters_Destroy)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Guarded by the Destroy permission. The response carries HttpStatusCode.OK as its
                // body, not the removed record.
                _appService.Remove(id);
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }


        [DALTATOPermissionAction(DALTATOPermissions.EvaluationParameters_GetAll)]
        [Route("GetEvaluationParameterSearch")]
        [HttpPost]
        public async Task<IActionResult> GetEvaluationParameterSearch(QuickSearchDto search)
        {
            try
            {
                // The QuickSearchDto is handed to the service unchanged, so any filtering or
                // paging happens there.
                var result = _appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        /// <summary>
        /// This action and the two lookups below carry no permission attribute.
        /// </summary>
        [Route("GetActiveEvaluationParameters")]
        [HttpGet]
        public async Task<IActionResult> GetActiveEvaluationParameters()
        {
            try
            {
                var dtos = _appService.GetActiveEvaluationParameters();
                return GetOk(dtos);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }


        [Route("GetParameterTypes")]
        [HttpGet]
        public async Task<IActionResult> GetParameterTypes()
        {
            try
            {
                var dtos = _appService.GetParameterTypes();
                return GetOk(dtos);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        [Route("GetEvaluationParameterForInterviewStage")]
        [HttpGet]
        public async Task<IActionResult> GetEvaluationParameterForInterviewStage(int? parameterTypeCode, int personalInterviewStageCode)
        {
            try
            {
                // Both codes come from the query string. An omitted parameterTypeCode reaches the
                // service as null, while a missing personalInterviewStageCode binds to 0.
                var dtos = _appService.GetEvaluationParameterForInterviewStage(parameterTypeCode, personalInterviewStageCode);
                return GetOk(dtos);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }
    }
}
