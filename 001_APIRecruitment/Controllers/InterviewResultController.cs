/*
 * Serves the interview-result step of recruitment through IInterviewResultService. It lists
 * candidates at an applying stage, reads a stage, reads invitation and interview details, and
 * saves a result. Reads are pass-throughs wrapped in GetOk. The save stamps the DTO with the
 * acting user, ActionDate and its Hijri equivalent, sets LogData on the service, then calls
 * SaveInterviewResult. Every action maps exceptions to the awaited GetProblem response.
 */
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.Recruitment;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.DateUtilities;
using DALTATO.Integration;
using System;
using System.Threading.Tasks;

namespace API.Recruitment.Controllers
{
    /// InterviewResultController
    public class InterviewResultController : DALTATOControllerBaseController
    {
        private readonly IInterviewResultService _appService;

        public InterviewResultController(IInterviewResultService appService, IConfiguration configuration,
            IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }


        [Route("GetCandidatesForInterviewResult")]
        [HttpPost]
        [DALTATOPermissionAction(DALTATOPermissions.InterviewStagesResult_GetAll)]
        public async Task<IActionResult> GetCandidatesForInterviewResult(CandidateApplyingStagesSearch search)
        {
            try
            {
                var result = _appService.GetCandidatesForInterviewResult(search);
                return GetOk(result);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        /// <summary>
        /// Although it reads a single record, this action is an HTTP POST taking a simple int
        /// parameter, with no permission attribute.
        /// </summary>
        [Route("GetJobApplyingStageById")]
        [HttpPost]
        public async Task<IActionResult> GetJobApplyingStageById(int jobApplyingStageCode)
        {
            try
            {
                var result = _appService.GetJobApplyingStageById(jobApplyingStageCode);
                return GetOk(result);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        [DALTATOPermissionAction(DALTATOPermissions.InterviewStagesResult_Invitation)]
        [Route("GetInvitationResult")]
        [HttpGet]
        public async Task<IActionResult> GetInvitationResult(int jobApplyingStageCode, int userCode, int personalInterviewStageCode, int recruitJobCode)
        {
            try
            {
                // All four codes are bound from the query string of this GET, and any one that is
                // missing binds to 0 instead of failing.
                var result = _appService.GetInvitationResult(jobApplyingStageCode, userCode, personalInterviewStageCode, recruitJobCode);
                return GetOk(result);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }


        [Route("GetInterviewDetails")]
        [HttpGet]
        public async Task<IActionResult> GetInterviewDetails(int jobApplyingStageCode, int foreignerUserCode, int personalInterviewStageCode, int recruitJobCode)
        {
            try
            {
                // Takes the same four codes as GetInvitationResult, but the second is named
                // foreignerUserCode, and this action has no permission attribute.
                var result = _appService.GetInterviewDetails(jobApplyingStageCode, foreignerUserCode, personalInterviewStageCode, recruitJobCode);
                return GetOk(result);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        [DALTATOPermissionAction(DALTATOPermissions.InterviewStagesResult_Invitation)]
        [Route("SaveInterviewResult")]
        [HttpPost]
        public async Task<IActionResult> SaveInterviewResult(JobApplyingStageDetailDto value)
        {
            try
            {
                value.ModifiedBy = ActionBy;
                value.ModificationDate = ActionDate;
                // Must follow the assignment above, because ModificationDate is nullable and
                // .Value would throw if it were still null. The second argument, 0, is passed to
                // the converter as is.
                value.ModificationDateHijri = DateTimeUtilities.ConvertDateToHijri(value.ModificationDate.Value, 0);
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.SaveInterviewResult(value);
                // The DTO is returned as the response, now carrying the stamped audit fields.
                return GetOk(value);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }
    }
}
