/*
 * Exposes the recruitment CV bank over HTTP by passing each action to the injected ICVBankService
 * and wrapping the result with GetOk. Writes follow one order: stamp an audit object on the
 * incoming RecruitEmployeeDto, assign LogData on the service, then call Save or Remove, so each
 * write is preceded by log data for the current request. Each action catches exceptions and
 * returns the awaited GetProblem response. The exception is the audit stamping in Put and Post,
 * which runs before the try block.
 */
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DAL.Recruitment.Models;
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
    /// CVBankController
    public class CVBankController : DALTATOControllerBaseController
    {
        /// <summary>
        /// A single service instance serves every action, and its LogData property is overwritten
        /// on each write. Keep that assignment immediately before the Save or Remove call it
        /// belongs to.
        /// </summary>
        private readonly ICVBankService _appService;

        public CVBankController(ICVBankService appService, IConfiguration configuration,
            IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        // GET: api/[Controller]
        [DALTATOPermissionAction(DALTATOPermissions.CVBank_GetAll)]
        [HttpGet]
        public async Task<IActionResult> GetCVBank()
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

        [DALTATOPermissionAction(DALTATOPermissions.CVBank_GetById)]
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

        [DALTATOPermissionAction(DALTATOPermissions.CVBank_GetById, DALTATOPermissions.CVBank_Update)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, RecruitEmployeeDto value)
        {
            // Built with FillOptions.Update from the base class's ActionBy and ActionDate. This
            // line sits outside the try, so a failure here is not turned into a GetProblem
            // response.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Update);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id is passed with the body. Post passes 0 in this position for a new
                // record.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        [DALTATOPermissionAction(DALTATOPermissions.CVBank_Save, DALTATOPermissions.CVBank_Update)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] RecruitEmployeeDto value)
        {
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Insert);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Passing zero as the id goes with the FillOptions.Insert audit above. The same
                // DTO instance is returned after Save.
                _appService.Save(value, 0);
                return GetOk(value);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        [HttpDelete("{id}")]
        [DALTATOPermissionAction(DALTATOPermissions.CVBank_Delete)]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The response body is the HttpStatusCode.OK enum value, not the removed record.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        [Route("GetCVBankSearch")]
        [HttpPost]
        [DALTATOPermissionAction(DALTATOPermissions.CVBank_GetAll)]
        public async Task<IActionResult> GetCVBankSearch(CVBankSearchDto search)
        {
            try
            {
                var result = _appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        [Route("GetAppliedJobsByRecJob")]
        [HttpPost]
        public async Task<IActionResult> GetAppliedJobsByRecJob(RecruitJobCandidatesSearchDto search)
        {
            try
            {
                // Unlike the other actions here, this one has no DALTATOPermissionAction
                // attribute, and it returns through the framework's Ok instead of GetOk.
                var result = _appService.GetCandidatesAppliedJobsByRecJob(search);
                return Ok(result);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }
    }
}
