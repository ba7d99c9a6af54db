/*
 * Lists security users with their responsibility for evaluation stages, and switches that
 * responsibility on or off per user through IResponsibleForEvaluationStagesAppService. Neither
 * action sets LogData on the service. Results go to GetOk, and exceptions go to GetProblem.
 */
using System.Threading.Tasks;
using BLL.Recruitment._IAppServices;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.Recruitment;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;

namespace API.Recruitment.Controllers
{
    public class ResponsibleForEvaluationStagesController : DALTATOControllerBaseController
    {
        private readonly IResponsibleForEvaluationStagesAppService _appService;

        public ResponsibleForEvaluationStagesController(
            IResponsibleForEvaluationStagesAppService appService,
            IConfiguration configuration,
            IIntegrationManagerForCore integrationManager
        ) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.viewResponsibleForEvaluationStages)]
        [HttpPost("GetAllSearch")]
        public async Task<IActionResult> GetAll(SecurityUserSearchDto search)
        {
            try
            {
                var result = _appService.GetAll(search);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.modifyResponsibleForEvaluationStages)]
        [HttpPut]
        public async Task<IActionResult> Put(ResponsibleForEvaluationStagesPutDto stagesPutDto)
        {
            try
            {
                // userCode and isChecked are read inside the try block, so a null DTO throws there
                // and is handled by GetProblem. The toggle's own result is returned, not the input
                // DTO.
                var result = _appService.ToggleUserEvaluationResponsibility(stagesPutDto.userCode, stagesPutDto.isChecked);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }
    }
}
