/*
 * Serves candidate-status lookups by passing search DTOs to an injected ICandidatesStatusService
 * and returning its results with Ok; both actions catch any exception and return the awaited
 * result of the base controller's GetProblem.
 */
namespace API.Recruitment.Controllers
{
    using System;
    using System.Threading.Tasks;
    using BLL.Recruitment._IAppServices;
    using DAL.Recruitment;
    using DAL.Recruitment.Models;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.Extensions.Configuration;
    using SharedKernel.Global.Filters;
    using DALTATO.ApiCoreBase;
    using DALTATO.ExtensionMethods.Paging;
    using DALTATO.Integration;

    public class CandidatesStatusController : DALTATOControllerBaseController
    {
        private readonly ICandidatesStatusService appService;
        public CandidatesStatusController(ICandidatesStatusService appService
            , IConfiguration configuration
            , IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            this.appService = appService;
        }

        #region Search
        /// <summary>
        /// Tagged StatusOfCandidatesView and takes the same RecruitJobCandidatesSearchDto as the
        /// job offer and hiring searches.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.StatusOfCandidatesView)]
        [Route("GetCandidatesAppliedJobsByRecJob")]
        [HttpPost]
        public async Task<IActionResult>
          GetCandidatesAppliedJobsByRecJob(RecruitJobCandidatesSearchDto search)

        {
            try
            {
                var result = this.appService.GetCandidatesAppliedJobsByRecJob(search);

                return this.Ok(result);
            }

            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }


        }
        #endregion

        [Route("GetCandidateApplyingStages")]
        [HttpPost]
        public async Task<IActionResult> GetCandidateApplyingStages(CandidateApplyingStagesSearchDto search)

        {
            try
            {
                // The paged result is built by the service as a PagingResult of
                // CandidateApplyingStagesModel; this action only forwards it.
                PagingResult<CandidateApplyingStagesModel> result =
                    this.appService.GetCandidateApplyingStages(search);

                return this.Ok(result);
            }

            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }


        }

    }
}
