/*
 * Serves recruit job records and related lookups over HTTP by forwarding each request to the
 * injected IRecruitJobService. Read actions call the service inside a try and return its result
 * through GetOk. The write actions Put, Post, Delete and SaveFieldsDisplayOnline first set the
 * service's LogData from the request context, and Put and Post also stamp an audit record on the
 * DTO. Any exception raised inside a try is converted by the awaited GetProblem. The remaining
 * lookups cover online publishing, foreigner users and their job stages, and apply-for-job
 * records, each as a single pass-through call.
 */
using System;
using System.Collections.Generic;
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
    public class RecruitJobController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Injected service shared by every action. Besides the method calls, its LogData property
        /// is overwritten by each write action before the write runs.
        /// </summary>
        private readonly IRecruitJobService _appService;

        public RecruitJobController(IRecruitJobService appService, IConfiguration configuration,
            IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        /// <summary>
        /// Full list, tagged with the RecruitJobView privilege code, the same code
        /// GetRecruitJobSearch uses.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.RecruitJobView)]
        [HttpGet]
        public async Task<IActionResult> GetRecruitJob()
        {
            try
            {
                var results = _appService.GetAll();

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// Single job by route id, tagged with the RecruitJobEdit privilege code rather than
        /// RecruitJobView.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.RecruitJobEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                var result = _appService.GetById(id);

                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [DALTATOPermissionAction((int)RecruitmentPrivileges.RecruitJobEdit, (int)RecruitmentPrivileges.RecruitJobSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, RecruitJobDto value)
        {
            // The audit stamp uses FillOptions.Update and is set before the try, so a failure at
            // this step is not turned into a GetProblem response.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Update);
            try
            {
                // LogData is built from IPAddress, ActionBy, MenuCode, WinUserName and the
                // IsAuditingDataEnabled flag. It is assigned before Save so the service already
                // holds it when the save runs.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName,
                    IsAuditingDataEnabled);
                // The route id is passed alongside the DTO, and the response echoes back the same
                // DTO object that was given to Save.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [DALTATOPermissionAction((int)RecruitmentPrivileges.RecruitJobAdd, (int)RecruitmentPrivileges.RecruitJobSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] RecruitJobDto value)
        {
            // Same flow as Put, but stamped with FillOptions.Insert and saved with id 0 instead of
            // a route id.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Insert);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName,
                    IsAuditingDataEnabled);
                _appService.Save(value, 0);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [DALTATOPermissionAction((int)RecruitmentPrivileges.RecruitJobDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName,
                    IsAuditingDataEnabled);
                // Remove follows the same LogData step; on success the payload is the
                // HttpStatusCode.OK enum value itself.
                _appService.Remove(id);
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [DALTATOPermissionAction((int)RecruitmentPrivileges.RecruitJobView)]
        [Route("GetRecruitJobSearch"), HttpPost]
        public async Task<IActionResult> GetRecruitJobSearch(RecruitJobSearch search)
        {
            try
            {
                // Forwards the search criteria to GetRecruitJobDetial and returns that result.
                var results = _appService.GetRecruitJobDetial(search);

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }


        [Route("GetPersonalInterviewStagesRecJob"), HttpGet]
        public async Task<IActionResult> GetPersonalInterviewStagesRecJob(int? recruitJobCode)
        {
            try
            {
                var results = _appService.GetPersonalInterviewStagesRecJob(recruitJobCode);

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("GetApplyForJobListByRecruitJobCode"), HttpGet]
        public async Task<IActionResult> GetApplyForJobListByRecruitJobCode(int recruitJobCode)
        {
            try
            {
                var results = _appService.GetApplyForJobListByRecruitJobCode(recruitJobCode);

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("PublishOnline"), HttpGet]
        public async Task<IActionResult> PublishOnline(int recruitJobCode)
        {
            try
            {
                // Reached with GET and a recruitJobCode query value; the result of the service's
                // PublishOnline is returned as the payload.
                var results = _appService.PublishOnline(recruitJobCode);

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }


        [Route("GetRecruitJobPositionName"), HttpGet]
        public async Task<IActionResult> GetRecruitJobPositionName(int recruitJobCode)
        {
            try
            {
                var results = _appService.GetRecruitJobPositionName(recruitJobCode);

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("GetRecruitJobOnlineColumns"), HttpGet]
        public async Task<IActionResult> GetRecruitJobOnlineColumns(int recruitJobCode)
        {
            try
            {
                var results = _appService.GetRecruitJobOnlineColumns(recruitJobCode);

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// Tagged with FieldsOnlineRecruitJobSave. It saves the whole posted list of online column
        /// settings in one service call after LogData is set, and the response echoes the same
        /// list.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.FieldsOnlineRecruitJobSave)]
        [Route("SaveFieldsDisplayOnline"), HttpPost]
        public async Task<IActionResult> SaveFieldsDisplayOnline(List<RecruitJobOnlineColumnDto> lstRecruitJobOnlineColumn)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName,
                    IsAuditingDataEnabled);
                _appService.SaveFieldsDisplayOnline(lstRecruitJobOnlineColumn);
                return GetOk(lstRecruitJobOnlineColumn);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// Takes no filter and carries no privilege code; it returns whatever GetOnlineJobs yields.
        /// </summary>
        [Route("GetOnlineJobs"), HttpGet]
        public async Task<IActionResult> GetOnlineJobs()
        {
            try
            {
                var results = _appService.GetOnlineJobs();

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("GetForeignerUser"), HttpGet]
        public async Task<IActionResult> GetForeignerUser()
        {
            try
            {
                var results = _appService.GetForeignerUser();

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// foreignerUserId comes from the route segment, e.g. GetForeignerUserByCode/7 passes 7 to
        /// GetForeignerUserByCode.
        /// </summary>
        [Route("GetForeignerUserByCode/{foreignerUserId}"), HttpGet]
        public async Task<IActionResult> GetForeignerUserByCode(int foreignerUserId)
        {
            try
            {
                var results = _appService.GetForeignerUserByCode(foreignerUserId);

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("GetForeignerUserByRecruitJobCode"), HttpGet]
        public async Task<IActionResult> GetForeignerUserByRecruitJobCode(int recruitJobCode)
        {
            try
            {
                var results = _appService.GetForeignerUserByRecruitJobCode(recruitJobCode);

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// Both codes are needed. They are passed in the order recruitJobCode then
        /// foreignerUserCode, the reverse of GetLstRecruitJobAnswer in the candidates controller.
        /// </summary>
        [Route("GetForeignerJobStage"), HttpGet]
        public async Task<IActionResult> GetForeignerJobStage(int recruitJobCode, int foreignerUserCode)
        {
            try
            {
                var results = _appService.GetForeignerJobStage(recruitJobCode, foreignerUserCode);

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("GetForeignerUserAndCandidateDetailsByCode/{foreignerUserId}"), HttpGet]
        public async Task<IActionResult> GetForeignerUserAndCandidateDetailsByCode(int foreignerUserId)
        {
            try
            {
                // The route segment value goes to GetForeignerUserAndDetailsById, whose name
                // differs from the route's GetForeignerUserAndCandidateDetailsByCode.
                var results = _appService.GetForeignerUserAndDetailsById(foreignerUserId);

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("IsRecJobSubmitedInApplyForJob"), HttpGet]
        public async Task<IActionResult> IsRecJobSubmitedInApplyForJob(int recruitJobCode)
        {
            try
            {
                // Returns whatever IsRecJobSubmitedInApplyForJob yields for the given code.
                var results = _appService.IsRecJobSubmitedInApplyForJob(recruitJobCode);
                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("GetApplyForJobById"), HttpGet]
        public async Task<IActionResult> GetApplyForJobById(int applyJobCode)
        {
            try
            {
                // The query key here is applyJobCode, not a recruit job code.
                var results = _appService.GetApplyForJobById(applyJobCode);
                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("GetRecruitJobPositionCodeList"), HttpGet]
        public async Task<IActionResult> GetRecruitJobPositionCodeList(int recruitJobCode)
        {
            try
            {
                // Same pass-through as the other lookups: the code goes to
                // GetRecruitJobPositionCodeList and its result is handed to GetOk.
                var results = _appService.GetRecruitJobPositionCodeList(recruitJobCode);
                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }
    }
}
