/*
 * Create, read, update, delete and quick search for the reasons recorded when a hire is rejected,
 * all through IReasonsRejectHiringService. Writes follow the same order as the required-files
 * actions. The Audit stamp is set with Insert or Update before the try block, then LogData is set
 * before Save or Remove. Results go to GetOk, and exceptions inside the try block go to
 * GetProblem. Every service call here is synchronous; the actions are async only because
 * GetProblem is awaited.
 */
using System.Net;
using System.Threading.Tasks;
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

namespace API.Recruitment.Controllers
{
    public class RejectHiringController : DALTATOControllerBaseController
    {
        private readonly IReasonsRejectHiringService _appService;
        public RejectHiringController(IReasonsRejectHiringService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.viewReasonsRejectHirings)]
        [HttpGet]
        public async Task<IActionResult> GetReasonsRejectHirings()
        {
            try
            {
                var result = _appService.GetAll();

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.viewReasonsRejectHiring)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                // GetById is called synchronously; its result goes to GetOk as returned.
                var result = _appService.GetById(id);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.viewReasonsRejectHiring, (int)UserMenuApiCodes.modifyReasonsRejectHiring)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, ReasonsRejectHiringDto value)
        {
            // Update stamp set outside the try block, so a null body throws before GetProblem can
            // handle it.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Update);
            try
            {
                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, MenuCode, this.WinUserName, this.IsAuditingDataEnabled);

                // The route id goes to the two-argument Save overload; Post uses the one-argument
                // form.
                _appService.Save(value, id);

                return GetOk(value);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.addReasonsRejectHiring, (int)UserMenuApiCodes.modifyReasonsRejectHiring)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] ReasonsRejectHiringDto value)
        {
            // Insert stamp, also set before the try block.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Insert);
            try
            {
                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, MenuCode, this.WinUserName, this.IsAuditingDataEnabled);

                _appService.Save(value);

                // Returns the submitted DTO, now carrying the Audit stamp.
                return GetOk(value);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.deleteReasonsRejectHiring)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                // Remove runs before the OK response, so an exception from it is turned into a
                // response by GetProblem.
                _appService.Remove(id);
                return GetOk(HttpStatusCode.OK);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.viewReasonsRejectHirings)]
        [Route("GetReasonsRejectHiringsSearch")]
        [HttpPost]
        public async Task<IActionResult> GetReasonsRejectHiringsSearch(QuickSearchDto search)
        {
            try
            {
                var result = _appService.GetAllSearch(search);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

    }
}
