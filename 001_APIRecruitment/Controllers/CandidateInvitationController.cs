/*
 * Exposes the recruitment workflow over HTTP as thin actions that each forward to one call on the
 * injected ICandidateInvitationService. The actions cover searching candidates at applying stages,
 * sending interview invitations, preparing, saving, emailing and cancelling job offers, recording
 * hiring details and hired status, and sending a stage on to a manager. Per-request context such
 * as ActionBy, IPAddress, MenuCode, WinUserName and the client-adjusted date is read from the
 * DALTATOControllerBaseController base, not declared here. The two actions that build audit data
 * assign LogData on the service first and only then call the service method, because that data is
 * never passed as an argument. Every action except GetCandidateInvitation catches any exception
 * and returns the awaited result of the base class's GetProblem.
 */
namespace API.Recruitment.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using BLL.Recruitment._IAppServices;
    using DAL.Recruitment;
    using DAL.Recruitment.Models;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.Extensions.Configuration;
    using Models.Recruitment;
    using SharedKernel.Global.Filters;
    using DALTATO.ApiCoreBase;
    using DALTATO.DateUtilities;
    using DALTATO.ExtensionMethods.Paging;
    using DALTATO.Integration;
    
    public class CandidateInvitationController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Set once in the constructor and never reassigned; its LogData property is the only
        /// member this controller writes on it.
        /// </summary>
        private readonly ICandidateInvitationService appService;

        /// <summary>
        /// Configuration and the integration manager go straight to the base constructor; the
        /// request-context members the actions read, such as ActionBy and IPAddress, are not
        /// declared in this class.
        /// </summary>
        public CandidateInvitationController(ICandidateInvitationService appService
            , IConfiguration configuration
            , IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            this.appService = appService;
        }

        // GET: api/CandidateInvitation
        [HttpGet]
        public IActionResult GetCandidateInvitation()
        {
            // Returns the full result of GetAll with no search filter and no try/catch, so an
            // exception from the service is left to the framework instead of GetProblem.
            IList<JobApplyingStagesDto> Result = this.appService.GetAll();
            return this.Ok(Result);
        }
        #region Search
        /// <summary>
        /// Tagged with the CandidateInvitationView privilege code; the
        /// CandidateApplyingStagesSearch criteria go unchanged to GetAllSearch.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.CandidateInvitationView)]
        [Route("GetCandidateInvitationSearch")]
        [HttpPost]
        public async Task<IActionResult> GetCandidateInvitationSearch(CandidateApplyingStagesSearch search)

        {
            // The service call is synchronous; the method is async only so the failure branch can
            // await GetProblem, a pattern shared by the actions below.
            try
            {
                var result = this.appService.GetAllSearch(search);

                return this.GetOk(result);
            }
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }


        }

        #endregion

        #region GetSendInvitation
        [DALTATOPermissionAction((int)RecruitmentPrivileges.SendCandidateInvitation)]
        [Route("GetSendInvitation")]
        [HttpGet]
        public async Task<IActionResult> GetSendInvitation(int jobApplyingStageCode, int personalInterviewStageCode, int userCode)

        {


            try
            {
                // The current UTC time is converted through the base's GetClientDateTime, and that
                // client-adjusted value, not the raw server clock, is what the service receives as
                // its date argument.
                DateTime ClientSysDate = this.GetClientDateTime(DateTime.UtcNow);
                // The three codes are simple ints bound from the request and are not checked here
                // for being positive or for existing.
                JobApplyingStageDetailDto dto = this.appService
                       .GetSendInvitation(jobApplyingStageCode
                       , personalInterviewStageCode
                       , userCode
                       , ClientSysDate);
                return this.Ok(dto);
            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }


        }
        #endregion

        #region PostSendInvitation
        [DALTATOPermissionAction((int)RecruitmentPrivileges.SendCandidateInvitation)]
        [Route("PostSendInvitation")]
        [HttpPost]
        public async Task<IActionResult> PostSendInvitation(JobApplyingStageDetailDto model)

        {
            try
            {
                // Creation fields are stamped on the server: CreatedBy and CreationDate are
                // overwritten from the acting user and the client-adjusted clock, so values the
                // client sent in those fields are discarded.
                DateTime ClientSysDate = this.GetClientDateTime(DateTime.UtcNow);
                model.CreatedBy = this.ActionBy;
                model.CreationDate = ClientSysDate;
                // Derived from the same ClientSysDate, so the Gregorian and Hijri creation dates
                // describe one moment.
                model.CreationDateHijri = DateTimeUtilities.ConvertDateToHijri(ClientSysDate, 0);


                // Must be assigned before PostSendInvitation, since that method takes only the
                // model; it bundles the IP address, acting user, menu code, Windows user name and
                // auditing switch of this request.
                this.appService.LogData = LogData.CreateLogData(this.IPAddress
                 , this.ActionBy
                 , this.MenuCode
                 , this.WinUserName
                 , this.IsAuditingDataEnabled);
                this.appService.PostSendInvitation(model);
                // The response echoes the model object, including the creation fields stamped
                // above.
                return this.Ok(model);

            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }

            
        }
        #endregion


        #region Job Offer
        #region Search
        /// <summary>
        /// Uses the same RecruitJobCandidatesSearchDto shape as GetCandidatesForHire and
        /// GetCandidatesAppliedJobsByRecJob, but each sends it to its own service method.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferView)]
        [Route("GetCandidatesForJobOffer")]
        [HttpPost]
        public async Task<IActionResult> GetCandidatesForJobOffer(RecruitJobCandidatesSearchDto search)

        {
            try
            {
                var result = this.appService.GetCandidatesForJobOffer(search);

                return this.GetOk(result);
            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }


        }
        #endregion

        #region GetJobOffer

        /// <summary>
        /// The offer is looked up by the pair of recruit job code and foreigner user code;
        /// GetCandidateJobOfferData and GetMaxJobOfferCode take the same pair.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferView)]
        [Route("GetJobOffer")]
        [HttpGet]
        public async Task<IActionResult> GetJobOffer(int recruitJobCode, int foreignerUserCode)
        {
            try
            {
                var dto = this.appService.GetJobOffer(recruitJobCode, foreignerUserCode);

                return this.Ok(dto);
            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }
    
        }
        #endregion

        /// <summary>
        /// Keyed by the single jobOfferCode rather than by the recruit job and user pair used by
        /// GetJobOffer.
        /// </summary>
        [Route("GetOfferDetailsById")]
        [HttpGet]
        public async Task<IActionResult> GetOfferDetailsById(int jobOfferCode)
        {
            try
            {
                var dto = this.appService.GetOfferDetailsById(jobOfferCode);

                return this.Ok(dto);
            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }

        }

        [Route("GetCandidateJobOfferData")]
        [HttpGet]
        public async Task<IActionResult>
          GetCandidateJobOfferData(int recruitJobCode, int foreignerUserCode)
        {
            try
            {
                var dto = this.appService.GetCandidateJobOfferData(recruitJobCode, foreignerUserCode);

                return this.Ok(dto);
            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }

        }

        /// <summary>
        /// Takes only recruitJobCode, so the returned parameters depend on the recruit job and not
        /// on any candidate.
        /// </summary>
        [Route("GetJobOfferParameters")]
        [HttpGet]
        public async Task<IActionResult> GetJobOfferParameters(int recruitJobCode)
        {
            try
            {
                var dto = this.appService.GetJobOfferParameters(recruitJobCode);

                return this.Ok(dto);
            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }

        }

        /// <summary>
        /// The service result for the recruit job and user pair is returned through Ok without
        /// further use in this controller.
        /// </summary>
        [Route("GetMaxJobOfferCode")]
        [HttpGet]
        public async Task<IActionResult> GetMaxJobOfferCode(int recruitJobCode, int foreignerUserCode)
        {
            try
            {
                var dto = this.appService.GetMaxJobOfferCode(recruitJobCode, foreignerUserCode);

                return this.Ok(dto);
            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }

        }

        /// <summary>
        /// Tagged JobOfferAdd, the same privilege code CancelJobOffer uses; the posted JobOfferDto
        /// is handed to SaveJobOffer and then the same object goes to GetOk as the response.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferAdd)]
        [Route("SaveJobOffer")]
        [HttpPost]
        public async Task<IActionResult> SaveJobOffer(JobOfferDto value)

        {

            try
            {
                this.appService.SaveJobOffer(value);
                return this.GetOk(value);

            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }


        }

        /// <summary>
        /// Takes the whole JobOfferDto rather than just an offer code and returns that object
        /// through GetOk after UpdateJobOfferSendEmail runs.
        /// </summary>
        [Route("UpdateJobOfferSendEmail")]
        [HttpPost]
        public async Task<IActionResult> UpdateJobOfferSendEmail(JobOfferDto value)

        {

            try
            {
                this.appService.UpdateJobOfferSendEmail(value);
                return this.GetOk(value);

            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }

        }

        /// <summary>
        /// The offer code is bound from the {id} route segment; on success the body passed to GetOk
        /// is the HttpStatusCode.OK value, not the cancelled offer.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.JobOfferAdd)]
        [Route("CancelJobOffer/{id}")]
        [HttpDelete]
        public async Task<IActionResult> CancelJobOffer(int id)

        {

            try
            {
                this.appService.CancelJobOffer(id);
                return this.GetOk(System.Net.HttpStatusCode.OK);

            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }
        }
        #endregion

        #region Candidate Hiring
        #region Search
        /// <summary>
        /// Same shape as GetCandidatesForJobOffer, but tagged HireCandidatesView and routed to
        /// GetCandidatesForHire.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.HireCandidatesView)]
        [Route("GetCandidatesForHire")]
        [HttpPost]
        public async Task<IActionResult>
          GetCandidatesForHire(RecruitJobCandidatesSearchDto search)

        {


            try
            {
                var result = this.appService.GetCandidatesForHire(search);

                return this.GetOk(result);
            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }


        }

        #endregion


        /// <summary>
        /// Keyed by recruit job code and foreigner user code, whereas GetHiringDetails below is
        /// keyed by applyForJobCode.
        /// </summary>
        [Route("GetByAppliedJob")]
        [HttpGet]
        public async Task<IActionResult>
          GetByAppliedJob(int recruitJobCode, int foreignerUserCode)

        {

            try
            {
                var dto = this.appService.GetByAppliedJob(recruitJobCode, foreignerUserCode);

                return this.Ok(dto);
            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }


        }

        [Route("GetHiringDetails")]
        [HttpGet]
        public async Task<IActionResult>
          GetHiringDetails(int applyForJobCode)
        {

            try
            {
                var dto = this.appService.GetHiringDetails(applyForJobCode);

                return this.Ok(dto);
            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }


        }

        /// <summary>
        /// Tagged HireCandidatesSave; the HiringDetailsDto is saved by the service and the same
        /// object is returned through GetOk.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.HireCandidatesSave)]
        [Route("SaveHiringDetails")]
        [HttpPost]
        public async Task<IActionResult> SaveHiringDetails(HiringDetailsDto value)

        {

            try
            {
                this.appService.SaveHiringDetails(value);
                return this.GetOk(value);

            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }


        }

        /// <summary>
        /// Tagged HireCandidatesPending; the whole ApplyForJobDto goes to UpdateCandidateIsHired,
        /// so which of its fields mark the hire is decided by the service.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.HireCandidatesPending)]
        [Route("UpdateCandidateIsHired")]
        [HttpPost]
        public async Task<IActionResult>
          UpdateCandidateIsHired(ApplyForJobDto value)

        {

            try
            {
                this.appService.UpdateCandidateIsHired(value);
                return this.GetOk(value);

            }
            
            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }

        }
        #endregion

        /// <summary>
        /// CandidatesStatusController exposes an action with the same route name and search type;
        /// this one calls ICandidateInvitationService and replies with Ok rather than GetOk.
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

        [Route("GetSecurityUserBranchForReqJob")]
        [HttpGet]
        public async Task<IActionResult>
          GetSecurityUserBranchForReqJob(int recruitJobCode)

        {

            try
            {
                // The user is not a request parameter: ActionBy, the acting user supplied by the
                // base controller, is passed along with the recruit job code.
                var dto = this.appService.GetSecurityUserBranchForReqJob(recruitJobCode, this.ActionBy);

                return this.Ok(dto);
            }

            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }


        }
        /// <summary>
        /// Receives only a stage code, so LogData is set first to give the service this request's
        /// audit context; success returns the HttpStatusCode.OK value rather than the updated
        /// stage.
        /// </summary>
        [Route("UpdateJobApplyingStageSendToManger")]
        [HttpPost]
        public async Task<IActionResult>
          UpdateJobApplyingStageSendToManger(int jobApplyingStageCode)

        {

            try
            {
                this.appService.LogData = LogData.CreateLogData(this.IPAddress
                  , this.ActionBy
                  , this.MenuCode
                  , this.WinUserName
                  , this.IsAuditingDataEnabled);

                this.appService.UpdateJobApplyingStageSendToManger(jobApplyingStageCode);

                return this.GetOk(System.Net.HttpStatusCode.OK);
            }

            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }

        }
    }
}
