/*
 * Reads and saves the recruitment terms and conditions through ITermAndConditionService.
 * GetTermAndCondition and GetApproveTermsAndConditions take no arguments and return the service
 * result via GetOk. Post stamps audit fields, sets LogData and saves the posted DTO. Exceptions
 * inside the try blocks are turned into responses by GetProblem.
 */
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
    public class RecruitmentTermAndCondition : DALTATOControllerBaseController
    {
        private readonly ITermAndConditionService _appService;
        public RecruitmentTermAndCondition(ITermAndConditionService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [HttpGet]
        [Route("GetTermAndCondition")]
        public async Task<IActionResult> GetTermAndCondition()
        {
            try
            {
                var result = _appService.GetTermAndCondition();

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.modifyTermAndCondition)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] TermAndConditionDto value)
        {
            // There is only one write action, and it always stamps FillOptions.Update even though
            // it is a POST. This happens outside the try block, so a null body is not handled by
            // GetProblem.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Update);

            try
            {
                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, MenuCode, this.WinUserName, this.IsAuditingDataEnabled);

                // Save takes only the DTO, with no id argument.
                _appService.Save(value);

                return GetOk(value);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [HttpGet]
        [Route("GetApproveTermsAndConditions")]
        public async Task<IActionResult> GetApproveTermsAndConditions()
        {
            try
            {
                // A separate service query from GetTermAndCondition; both results go to GetOk
                // unchanged.
                var result = _appService.GetApproveTermsAndConditions();

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

    }
}
