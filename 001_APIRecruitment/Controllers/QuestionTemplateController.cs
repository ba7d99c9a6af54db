/*
 * Exposes HTTP endpoints for question templates and their typed variants (closed, numeric range,
 * date range, multiple choice and open) by handing each request to the injected
 * IQuestionTemplateService. Every action wraps its service call in a try/catch, returning GetOk
 * with the result on success and the awaited GetProblem result for any exception. Insert and edit
 * actions run in a fixed order: they stamp an Audit on the incoming DTO (Insert or Update), copy
 * the caller's request details into the service's LogData, call the service, and then return that
 * same DTO. Most actions carry DALTATOPermissionAction attributes naming the page actions they
 * require.
 */
using DAL.Recruitment;
using BLL.Recruitment._IAppServices;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.Recruitment;
using SharedKernel.Global;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using static SharedKernel.Global.Dto.CreateModifyDto;
using System;
using System.Net;
using System.Threading.Tasks;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.AspNetCore.Http;
using DALTATO.DateUtilities;

namespace API.Recruitment.Controllers
{
    /// <summary>
    /// The caller details read through this (ActionBy, ActionDate, IPAddress, MenuCode,
    /// WinUserName, IsAuditingDataEnabled) are not declared here, so they are instance members
    /// inherited from this base controller.
    /// </summary>
    public class QuestionTemplateController : DALTATOControllerBaseController
    {
                /// <summary>
                /// One service instance serves every action of this controller object, and write
                /// actions assign its LogData just before calling it so the call sees the current
                /// request's caller details.
                /// </summary>
                private readonly IQuestionTemplateService _appService;

                /// <summary>
                /// Only the service is kept here; configuration and integrationManager go straight
                /// to the base constructor.
                /// </summary>
                public QuestionTemplateController(IQuestionTemplateService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        #region CRUD

        /// <summary>
        /// Has no DALTATOPermissionAction attribute, unlike the by-id read below. The action is
        /// async only because the catch awaits GetProblem; on success the service call runs
        /// synchronously and its result goes straight into GetOk.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> GetQuestionTemplates()
        {
            try
            {
                return GetOk(_appService.GetAll());
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        #endregion

        #region Permission

                /// <summary>
                /// Reads a single template by its route id and requires the
                /// ViewFilterGuestionTemplate page action.
                /// </summary>
                [DALTATOPermissionAction(DALTATOSystemData.PageActions.ViewFilterGuestionTemplate)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                return GetOk(_appService.GetById(id));
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }
                /// <summary>
                /// Tagged with both the ViewFilterGuestionTemplate and Edit page actions.
                /// </summary>
                [DALTATOPermissionAction(DALTATOSystemData.PageActions.ViewFilterGuestionTemplate, DALTATOSystemData.PageActions.Edit)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, QuestionTemplateDto value)
        {
            // The Audit is built before the try block, so an exception thrown while building it is
            // not caught by this action's catch and does not pass through GetProblem.
            value.Audit = CreateFactory(this.ActionBy, this.ActionDate, FillOptions.Update);
            try
            {
                                                // LogData must be assigned before Save, because Save
                                                // runs against the same service object and reads the
                                                // caller details from it.
                                                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, this.MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                // Put and Post share the same Save call. Here the id comes from the route, while
                // Post passes 0 and stamps the Audit with FillOptions.Insert instead of Update.
                _appService.Save(value, id);
                // The response is the same DTO object that was passed to Save, including the Audit
                // set above.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }
                /// <summary>
                /// Tagged with both the New and Edit page actions, and reads the DTO explicitly
                /// from the request body.
                /// </summary>
                [DALTATOPermissionAction(DALTATOSystemData.PageActions.New, DALTATOSystemData.PageActions.Edit)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody]QuestionTemplateDto value)
        {
            value.Audit = CreateFactory(this.ActionBy, this.ActionDate, FillOptions.Insert);
            try
            {
                                                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, this.MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                // A new template is saved with id 0, which pairs with the FillOptions.Insert audit
                // stamped above.
                _appService.Save(value, 0);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

                /// <summary>
                /// Removal requires the Remove page action. No Audit is built, because only an id
                /// is received.
                /// </summary>
                [DALTATOPermissionAction(DALTATOSystemData.PageActions.Remove)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                                                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, this.MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                _appService.Remove(id);
                // The payload is the HttpStatusCode.OK enum value itself rather than any data
                // about the removed template.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }
        
        #endregion

        /// <summary>
        /// Lists question types through the service. Like GetQuestionTemplates, it carries no
        /// permission attribute.
        /// </summary>
        [Route("GetAllQuestionTypesList"), HttpGet]
        public async Task<IActionResult> GetAllQuestionTypesList()
        {
            try
            {
                return GetOk(_appService.GetAllQuestionTypesList());
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// Uses POST so the QuestionTemplateSearchDto filter travels in the request body. It
        /// requires the Search page action.
        /// </summary>
        [DALTATOPermissionAction(DALTATOSystemData.PageActions.Search)]
        [Route("GetQuestionTemplatesSearch"), HttpPost]
        public async Task<IActionResult> GetQuestionTemplatesSearch(QuestionTemplateSearchDto search)
        {
            try
            {
                return GetOk(_appService.GetAllSearch(search));
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

                        /// <summary>
                        /// The route template has no {id} segment, so the int id is bound from the
                        /// query string. With no permission attribute, the service's answer is
                        /// returned as is.
                        /// </summary>
                        [Route("CanRemoveQuestionTemplate"), HttpGet]
        public async Task<IActionResult> CanRemoveQuestionTemplate(int id)
        {
            try
            {
                return GetOk(_appService.CanRemoveQuestionTemplate(id));
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

                /// <summary>
                /// positionCode is bound from the query string, and the service result is returned
                /// as the payload.
                /// </summary>
                [Route("GetDefaultQuestionsForJob"), HttpGet]
        public async Task<IActionResult> GetDefaultQuestionsForJob(string positionCode)
        {
            try
            {
                return GetOk(_appService.GetDefaultQuestionsForJob(positionCode));
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

                /// <summary>
                /// This getter and the date-range, multiple-choice and open-question getters each
                /// require the ViewFilterGuestionTemplate page action.
                /// </summary>
                [DALTATOPermissionAction(DALTATOSystemData.PageActions.ViewFilterGuestionTemplate)]
        [Route("GetClosedQuestion"), HttpGet]
        public async Task<IActionResult> GetClosedQuestion(int id)
        {
            try
            {
                return GetOk(_appService.GetClosedQuestion(id));
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [DALTATOPermissionAction(DALTATOSystemData.PageActions.Edit)]
        [Route("AddClosedQuestion"), HttpPost]
        public async Task<IActionResult> AddClosedQuestion([FromBody]ClosedQuestionTemplateDto value)
        {
            // A new closed question gets an Insert audit, with the same caller and date sources
            // used by Post.
            value.Audit = CreateFactory(this.ActionBy, this.ActionDate, FillOptions.Insert);            
            try
            {
                                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, this.MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                _appService.AddClosedQuestion(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }


        [DALTATOPermissionAction(DALTATOSystemData.PageActions.Edit)]
        [Route("EditClosedQuestion"), HttpPost]
        public async Task<IActionResult> EditClosedQuestion(ClosedQuestionTemplateDto value)
        {
            value.Audit = CreateFactory(this.ActionBy, this.ActionDate, FillOptions.Update);
            try
            {
                                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, this.MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                // The template key comes from the DTO's nullable QuestionTemplateCode rather than
                // from the route. GetValueOrDefault turns a missing code into 0, so
                // QuestionTemplateCode = null sends 0 and QuestionTemplateCode = 12 sends 12.
                _appService.EditClosedQuestion(value, value.QuestionTemplateCode.GetValueOrDefault());
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// Unlike the other typed getters, which require ViewFilterGuestionTemplate, this one
        /// requires the Edit page action.
        /// </summary>
        [DALTATOPermissionAction(DALTATOSystemData.PageActions.Edit)]
        [Route("GetNumRangeQuestion"), HttpGet]
        public async Task<IActionResult> GetNumRangeQuestion(int id)
        {
            try
            {
                return GetOk(_appService.GetNumRangeQuestion(id));
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [DALTATOPermissionAction(DALTATOSystemData.PageActions.Edit)]
        [Route("AddNumRangeQuestion"), HttpPost]
        public async Task<IActionResult> AddNumRangeQuestion([FromBody]NumRangeQuestionTemplateDto value)
        {
            // A new numeric-range question gets an Insert audit before LogData is set and the
            // service is called.
            value.Audit = CreateFactory(this.ActionBy, this.ActionDate, FillOptions.Insert);            
            try
            {
                                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, this.MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                _appService.AddNumRangeQuestion(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }


        [DALTATOPermissionAction(DALTATOSystemData.PageActions.Edit)]
        [Route("EditNumRangeQuestion"), HttpPost]
        public async Task<IActionResult> EditNumRangeQuestion(NumRangeQuestionTemplateDto value)
        {
            value.Audit = CreateFactory(this.ActionBy, this.ActionDate, FillOptions.Update);
            try
            {
                                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, this.MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                // Only the DTO is passed here, so any key the service needs must travel inside it.
                // EditClosedQuestion, by contrast, passes its code as a separate argument.
                _appService.EditNumRangeQuestion(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

       /// <summary>
       /// Reads a date-range question by an id taken from the query string.
       /// </summary>
       [DALTATOPermissionAction(DALTATOSystemData.PageActions.ViewFilterGuestionTemplate)]
       [Route("GetDateRangeQuestion"), HttpGet]
        public async Task<IActionResult> GetDateRangeQuestion(int id)
        {
            try
            {
                return GetOk(_appService.GetDateRangeQuestion(id));
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        [DALTATOPermissionAction(DALTATOSystemData.PageActions.Edit)]
        [Route("AddDateRangeQuestion"), HttpPost]
        public async Task<IActionResult> AddDateRangeQuestion([FromBody]DateRangeQuestionTemplateDto value)
        {
            // A new date-range question gets an Insert audit, and the DTO is echoed back after the
            // service call.
            value.Audit = CreateFactory(this.ActionBy, this.ActionDate, FillOptions.Insert);            
            try
            {
                                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, this.MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                _appService.AddDateRangeQuestion(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }


        [DALTATOPermissionAction(DALTATOSystemData.PageActions.Edit)]
        [Route("EditDateRangeQuestion"), HttpPost]
        public async Task<IActionResult> EditDateRangeQuestion(DateRangeQuestionTemplateDto value)
        {
            value.Audit = CreateFactory(this.ActionBy, this.ActionDate, FillOptions.Update);
            try
            {
                                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, this.MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                // Like the numeric-range edit, the service receives only the DTO and no separate
                // key.
                _appService.EditDateRangeQuestion(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// Reads a multiple-choice question by an id taken from the query string.
        /// </summary>
        [DALTATOPermissionAction(DALTATOSystemData.PageActions.ViewFilterGuestionTemplate)]
        [Route("GetMultiChoiceQuestion"), HttpGet]
        public async Task<IActionResult> GetMultiChoiceQuestion(int id)
        {
            try
            {
                return GetOk(_appService.GetMultiChoiceQuestion(id));
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }
        [DALTATOPermissionAction(DALTATOSystemData.PageActions.Edit)]
        [Route("AddMultiChoiceQuestion"), HttpPost]
        public async Task<IActionResult> AddMultiChoiceQuestion([FromBody]MultiChoiceQuestionTemplateDto value)
        {
            value.Audit = CreateFactory(this.ActionBy, this.ActionDate, FillOptions.Insert);            
            try
            {
                                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, this.MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                // The multiple-choice DTO is read from the body, given an Insert audit, and
                // returned unchanged after the service call.
                _appService.AddMultiChoiceQuestion(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }


        [DALTATOPermissionAction(DALTATOSystemData.PageActions.Edit)]
        [Route("EditMultiChoiceQuestion"), HttpPost]
        public async Task<IActionResult> EditMultiChoiceQuestion(MultiChoiceQuestionTemplateDto value)
        {
            value.Audit = CreateFactory(this.ActionBy, this.ActionDate, FillOptions.Update);
            try
            {
                                _appService.LogData = LogData.CreateLogData(this.IPAddress, this.ActionBy, this.MenuCode, this.WinUserName, this.IsAuditingDataEnabled);
                // The Update audit stamped above travels inside the DTO passed here.
                _appService.EditMultiChoiceQuestion(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }

        /// <summary>
        /// Open questions have no dedicated service getter. This action calls the same GetById as
        /// Get, so it returns the same result under a different route.
        /// </summary>
        [DALTATOPermissionAction(DALTATOSystemData.PageActions.ViewFilterGuestionTemplate)]
        [Route("GetOpenQuestion"), HttpGet]
        public async Task<IActionResult> GetOpenQuestion(int id)
        {
            try
            {
                return GetOk(_appService.GetById(id));
            }
            catch (Exception ex)
            {
                return await GetProblem(ex);
            }
        }
    }
}
