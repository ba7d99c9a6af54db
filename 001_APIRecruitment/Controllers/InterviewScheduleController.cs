/*
 * Lets clients list candidates awaiting interview scheduling, read the schedule for one job
 * applying stage, and save a batch of schedules, all through IInterviewScheduleService. Reads wrap
 * the service result in GetOk. The save assigns LogData on the service first, then hands over the
 * whole list in one call. Exceptions from any action become the awaited GetProblem response.
 */
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.Recruitment;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace API.Recruitment.Controllers
{
    /// InterviewScheduleController
    public class InterviewScheduleController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Named without the underscore prefix, so the constructor needs the this qualifier to tell
        /// it apart from the parameter.
        /// </summary>
        private readonly IInterviewScheduleService appService;

        public InterviewScheduleController(IInterviewScheduleService appService, IConfiguration configuration,
            IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            this.appService = appService;
        }

        [Route("GetCandidatesForInterviewSchedule")]
        [HttpPost]
        [DALTATOPermissionAction(DALTATOPermissions.InterviewSchedule_GetAll)]
        public async Task<IActionResult> GetCandidatesForInterviewSchedule(CandidateApplyingStagesSearch search)
        {
            try
            {
                var result = appService.GetCandidatesForInterviewSchedule(search);
                return GetOk(result);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }

        [DALTATOPermissionAction(DALTATOPermissions.InterviewSchedule_GetAll)]
        [Route("GetInterviewSchedule")]
        [HttpGet]
        public async Task<IActionResult> GetInterviewSchedule(int jobApplyingStageCode)
        {
            try
            {
                var result = appService.GetInterviewSchedule(jobApplyingStageCode);
                return GetOk(result);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }


        [DALTATOPermissionAction(DALTATOPermissions.InterviewSchedule_Save)]
        [HttpPost]
        [Route("SaveInterviewSchedule")]
        public async Task<IActionResult> SaveInterviewSchedule(List<InterviewScheduleDto> value)
        {
            try
            {
                appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The list is passed as a single batch. Unlike the other save actions, no audit
                // fields are stamped on its items here.
                appService.SaveInterviewSchedule(value);
                // Returns the constant 1 instead of the saved schedules, so callers get nothing
                // from the saved items back in this response.
                return GetOk(1);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }


    }
}
