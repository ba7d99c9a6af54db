/*
 * Serves the stages a foreigner goes through for a recruit job. It offers a search of stage rows
 * by job and foreigner user, a bulk update of those rows, and a list of foreigner users for a job.
 * Each action forwards its arguments to IRecruitJobStagesService, returns the result through GetOk
 * and hands exceptions to GetProblem. The update sets LogData on the service first and also passes
 * the acting user and action date as arguments.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.Recruitment;
using SharedKernel.Global;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using DALTATO.ExtensionMethods.Paging;

namespace API.Recruitment.Controllers
{
    public class RecruitJobStagesController : DALTATOControllerBaseController
    {
        private readonly IRecruitJobStagesService _appService;
        public RecruitJobStagesController(IRecruitJobStagesService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        /// <summary>
        /// This read action is gated by the modify permission code, not a view code.
        /// </summary>
        [DALTATOPermissionAction((int)UserMenuApiCodes.modifyForeignerJobStages)]
        [Route("GetForeignerJobStagesSearch")]
        [HttpGet]
        public async Task<IActionResult> GetForeignerJobStagesSearch(int recruitJobCode,int foreignerUserCode)
        {
            try
            {
                var result = _appService.GetForeignerJobStagesSearch(recruitJobCode,foreignerUserCode);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.addForeignerJobStages)]
        [Route("UpdateForeignerJobStages")]
        [HttpPost]
        public async Task<IActionResult> UpdateForeignerJobStages(List<ForeignerJobStagesDto> lstInterviewStages)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, MenuCode, this.WinUserName, this.IsAuditingDataEnabled);

                // ActionBy and ActionDate are passed explicitly here in addition to being part of
                // LogData.
                _appService.UpdateForeignerJobStages(lstInterviewStages, ActionBy, ActionDate);

                // Returns the submitted list as received.
                return GetOk(lstInterviewStages);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [HttpGet]
        [Route("GetForeignerUserByRecruitJobCode")]
        public async Task<IActionResult> GetForeignerUserByRecruitJobCode(int? recruitJobCode)
        {
            try
            {
                var result = _appService.GetForeignerUserByRecruitJobCode(recruitJobCode);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }
    }
}
