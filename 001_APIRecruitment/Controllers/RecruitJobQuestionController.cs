/*
 * Exposes recruit job questions over HTTP. Clients can read questions by job and optional question
 * type, by id, or by search. They can save a list with POST or one question with PUT, and delete
 * by id. Other actions fetch per-type question details, templates, whether answers exist, and a
 * question count. Each action forwards its arguments unchanged to the injected
 * IRecruitJobQuestionService and hands the result to GetOk. Write actions first assign a LogData
 * built from this request onto the service and only then call Save or Remove. Any exception thrown
 * inside an action's try block is turned into a response by awaiting GetProblem.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using BLL.Recruitment._IAppServices;
using Models.Recruitment;
using DAL.Recruitment.Models;
using Microsoft.Extensions.Configuration;

namespace API.Recruitment.Controllers
{
    public class RecruitJobQuestionController : DALTATOControllerBaseController
    {
        /// <summary>
        /// The one service instance injected through the constructor; every action goes through it,
        /// and the write actions set its LogData property before each call.
        /// </summary>
        private readonly IRecruitJobQuestionService _appService;
        public RecruitJobQuestionController(IRecruitJobQuestionService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.viewRecruitJobQuestions)]
        [HttpGet]
        public async Task<IActionResult> GetRecruitJobQuestion(int? questionTypeCode, int recruitJobCode)
        {
            try
            {
                // The service call is synchronous; the action is async only so the catch block can
                // await GetProblem.
                var result = _appService.GetAll(questionTypeCode, recruitJobCode);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.viewRecruitJobQuestion)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                var result = _appService.GetById(id);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        /// <summary>
        /// PUT is tagged with both the view and the modify permission codes.
        /// </summary>
        [DALTATOPermissionAction((int)UserMenuApiCodes.viewRecruitJobQuestion, (int)UserMenuApiCodes.modifyRecruitJobQuestion)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, RecruitJobQuestionDto value)
        {
            try
            {
                // LogData is assigned before Save so the request's IP address, acting user, menu
                // code, Windows user name and auditing flag are already on the service when Save
                // runs; Post and Delete repeat this same step.
                _appService.LogData = DAL.Recruitment.LogData.CreateLogData(this.IPAddress, this.ActionBy, MenuCode, this.WinUserName, this.IsAuditingDataEnabled);

                // The route id is passed alongside the DTO; no Audit stamp is set on the DTO in
                // this controller.
                _appService.Save(value, id);

                // The response echoes the DTO as the action received it, not a value read back
                // from the service.
                return GetOk(value);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.addRecruitJobQuestion, (int)UserMenuApiCodes.modifyRecruitJobQuestion)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] List<RecruitJobQuestionDto> value)
        {
            try
            {
                _appService.LogData = DAL.Recruitment.LogData.CreateLogData(this.IPAddress, this.ActionBy, MenuCode, this.WinUserName, this.IsAuditingDataEnabled);

                _appService.Save(value);

                return GetOk(value);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.deleteRecruitJobQuestion)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = DAL.Recruitment.LogData.CreateLogData(this.IPAddress, this.ActionBy, MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                _appService.Remove(id);
                // After Remove returns without throwing, the HttpStatusCode.OK enum value itself
                // is what GetOk receives.
                return GetOk(HttpStatusCode.OK);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [DALTATOPermissionAction((int)UserMenuApiCodes.viewRecruitJobQuestions)]
        [Route("GetRecruitJobQuestionSearch")]
        [HttpPost]
        public async Task<IActionResult> GetRecruitJobQuestionSearch(RecruitJobQuestionSearch search)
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

        [Route("GetQuestionTemplateForRecruitJob")]
        [HttpGet]
        public async Task<IActionResult> GetQuestionTemplateForRecruitJob(int? questionTypeCode, int recruitJobCode)
        {
            try
            {
                var result = _appService.GetQuestionTemplateForRecruitJob(questionTypeCode, recruitJobCode);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [Route("CheckRecruitJobAnswerExist")]
        [HttpGet]
        public async Task<IActionResult> CheckRecruitJobAnswerExist(int questionTypeCode, int recruitJobCode)
        {
            try
            {
                var result = _appService.CheckRecruitJobAnswerExist(questionTypeCode, recruitJobCode);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [Route("GetRecruitJobClosedQuestion")]
        [HttpGet]
        public async Task<IActionResult> GetRecruitJobClosedQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            try
            {
                var result = _appService.GetRecruitJobClosedQuestion(recruitJobQuestionCode, questionTemplateCode);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [Route("GetRecruitJobNumRangeQuestion")]
        [HttpGet]
        public async Task<IActionResult> GetRecruitJobNumRangeQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            try
            {
                var result = _appService.GetRecruitJobNumRangeQuestion(recruitJobQuestionCode, questionTemplateCode);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [Route("GetRecruitJobDateRangeQuestion")]
        [HttpGet]
        public async Task<IActionResult> GetRecruitJobDateRangeQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            try
            {
                var result = _appService.GetRecruitJobDateRangeQuestion(recruitJobQuestionCode, questionTemplateCode);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        [Route("GetRecruitJobMultiChoiceQuestion")]
        [HttpGet]
        public async Task<IActionResult> GetRecruitJobMultiChoiceQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            try
            {
                var result = _appService.GetRecruitJobMultiChoiceQuestion(recruitJobQuestionCode, questionTemplateCode);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

        /// <summary>
        /// Number of recruit job questions.
        /// </summary>
        [Route("GetRecruitJobQuestionsCount")]
        [HttpGet]
        public async Task<IActionResult> GetRecruitJobQuestionsCount(int recruitJobCode)
        {
            try
            {
                var result = _appService.GetRecruitJobQuestionsCount(recruitJobCode);

                return GetOk(result);
            }
            catch (System.Exception exc)
            {
                return await GetProblem(exc);
            }
        }

    }
}
