/*
 * Manages the files required in recruitment: list all, read one by id, quick search, insert,
 * update and delete. GetById, Save and Remove are awaited here, so faults in their returned tasks
 * also reach the catch block and GetProblem. Insert and update stamp an Audit object built from
 * ActionBy and ActionDate onto the DTO, using FillOptions.Insert or FillOptions.Update. That stamp
 * comes before LogData is set and Save runs.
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
    public class RecruitRequiredFileController : DALTATOControllerBaseController
    {
        private readonly IRecruitRequiredFilesService _appService;
        public RecruitRequiredFileController(IRecruitRequiredFilesService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.viewRecruitRequiredFiles)]
        [HttpGet]
        public async Task<IActionResult> GetRecruitRequiredFiless()
        {
            try
            {
                // GetAll is not awaited; whatever it returns goes to GetOk unchanged.
                var result = _appService.GetAll();

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.viewRecruitRequiredFile)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                // Awaited, so the DTO is resolved before GetOk receives it.
                var result = await _appService.GetById(id);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.viewRecruitRequiredFile, (int)UserMenuApiCodes.modifyRecruitRequiredFile)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, RecruitRequiredFilesDto value)
        {
            // Runs before the try block, so a null body throws here and that exception is not
            // handled by GetProblem.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Update);
            try
            {
                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, MenuCode, this.WinUserName, this.IsAuditingDataEnabled);

                // The two-argument Save overload receives the route id; Post uses the one-argument
                // overload.
                await _appService.Save(value, id);

                return GetOk(value);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.addRecruitRequiredFile, (int)UserMenuApiCodes.modifyRecruitRequiredFile)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] RecruitRequiredFilesDto value)
        {
            // Insert stamp for the new record, also outside the try block, so a null body escapes
            // GetProblem here too.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Insert);
            try
            {
                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, MenuCode, this.WinUserName, this.IsAuditingDataEnabled);

                await _appService.Save(value);

                // Returns the DTO as received, with the Audit stamp set above.
                return GetOk(value);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.deleteRecruitRequiredFile)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                // Remove is awaited before the OK status is returned, so a failed delete goes to
                // GetProblem instead of GetOk.
                await _appService.Remove(id);
                return GetOk(HttpStatusCode.OK);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.viewRecruitRequiredFiles)]
        [Route("GetRecruitRequiredFilesSearch")]
        [HttpPost]
        public async Task<IActionResult> GetRecruitRequiredFilesSearch(QuickSearchDto search)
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
