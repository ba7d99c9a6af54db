/*
 * Exposes recruitment job candidate data over HTTP under the controller-name route. Each action
 * hands its arguments straight to the injected IRecruitJobCandidatesServices and wraps the
 * outcome. Every action has the same shape: it calls the service synchronously inside a try,
 * returns the result through the base class's GetOk (GetJobName uses Ok instead), and on any
 * exception returns the awaited GetProblem response. The controller keeps no state between
 * requests beyond the injected service, and configuration and integrationManager go only to the
 * base constructor.
 */
using System;
using System.Threading.Tasks;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DAL.Recruitment.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.Recruitment;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;

namespace API.Recruitment.Controllers
{
    [Route("[controller]"), ApiController]
    public class RecruitJobCandidatesController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Service behind every action; it is assigned once in the constructor and only read
        /// afterwards.
        /// </summary>
        private readonly IRecruitJobCandidatesServices _appService;

        public RecruitJobCandidatesController(IRecruitJobCandidatesServices appService,
            IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        /// <summary>
        /// Unfiltered listing. Unlike Candidates_Read, it carries no DALTATOPermissionAction
        /// attribute and takes no search criteria.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> GetCandidates()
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
        /// Filtered listing tagged with the RecruitJobCandidatesView privilege code. Under
        /// ApiController the complex search argument is bound from the request body.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.RecruitJobCandidatesView)]
        [Route("Candidates_Read")]
        [HttpPost]
        public async Task<IActionResult> Candidates_Read(RecruitJobCandidatesSearchDto search)
        {
            try
            {
                var results = _appService.GetCandidates(search);

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [Route("GetCandidateDetails")]
        [HttpGet]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                var result = _appService.GetCandidateDetails(id);

                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [HttpGet("GetMaxTotalGrade")]
        public async Task<IActionResult> GetMaxTotalGrade(int recruitJobCode)
        {
            int maxTotalGrade;
            try
            {
                // The service result is unwrapped with .Value inside the try, so if unwrapping
                // throws, the caller receives the GetProblem response.
                maxTotalGrade = _appService.GetMaxTotalGrade(recruitJobCode).Value;

                return GetOk(maxTotalGrade);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [HttpGet("GetLstRecruitJobQuestion")]
        public async Task<IActionResult> GetLstRecruitJobQuestion(int recruitJobCode)
        {
            try
            {
                var results = _appService.GetLstRecruitJobQuestion(recruitJobCode);

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [HttpGet("GetLstRecruitJobAnswer")]
        public async Task<IActionResult> GetLstRecruitJobAnswer(int foreignerUserCode, int recruitJobCode)
        {
            try
            {
                var results = _appService.GetLstRecruitJobAnswer(foreignerUserCode, recruitJobCode);

                return GetOk(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [HttpGet("GetJobName")]
        public async Task<IActionResult> GetJobName(int recruitJobCode)
        {
            try
            {
                var results = _appService.GetJobName(recruitJobCode);
                // Answers with the framework's Ok rather than GetOk, so whatever GetOk adds to the
                // response is skipped here.
                return Ok(results);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }


        [HttpGet("GetCandidateName")]
        public async Task<IActionResult> GetCandidateName([FromQuery(Name = "recruitJobCode")] int foreignerUserCode)
        {
            try
            {
                var result = _appService.GetCandidateName(foreignerUserCode);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }


        /// <summary>
        /// A POST whose simple arguments are bound from the query string under ApiController,
        /// tagged with the RecruitJobCandidateSave privilege code. generalTypeCode is nullable, so
        /// omitting it passes null to the service.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.RecruitJobCandidateSave)]
        [HttpPost("SentEmailRecruitEvaluation")]
        public async Task<IActionResult> SentEmailRecruitEvaluation(int foreignerUserCode, int applyForJobCode,
            byte? generalTypeCode, int evaluationStatus)
        {
            try
            {
                _appService.SentEmailRecruitEvaluation(foreignerUserCode, applyForJobCode, generalTypeCode,
                    evaluationStatus);
                // The service call's result, if any, is not used; the constant 1 is returned on
                // success.
                return GetOk(1);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }
    }
}
