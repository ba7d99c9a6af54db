/*
 * Provides list, single lookup, search, create, update and delete endpoints for company sizes,
 * each forwarding to one call on an injected ICompanySizeService and returning its result, or the
 * base controller's GetProblem response when an exception is caught. Create and update overwrite
 * the DTO's Audit with the acting user, the action date and an Insert or Update fill option, then
 * set LogData on the service, then call Save, with an id only on update. Delete sets LogData
 * before Remove. Two listing calls exist: GetAll behind GetCompanySizes and GetAllList behind
 * GetCompanySizeList.
 */
namespace API.Recruitment.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Threading.Tasks;
    using BLL.Recruitment._IAppServices;
    using DAL.Recruitment;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.Extensions.Configuration;
    using Models.Recruitment;
    using SharedKernel.Global.Dto;
    using SharedKernel.Global.Filters;
    using DALTATO.ApiCoreBase;
    using DALTATO.ExtensionMethods.Paging;
    using DALTATO.Integration;

    public class CompanySizeController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Assigned in the constructor only; write actions set its LogData before each mutating
        /// call.
        /// </summary>
        private readonly ICompanySizeService _appService;
        public CompanySizeController(ICompanySizeService appService
            , IConfiguration configuration
            , IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            this._appService = appService;

        }

        #region GetAll
        // GET: api/CompanySize
        /// <summary>
        /// This service helps to show all Company Size list
        /// </summary>
        /// <returns> return ListCompanySizeDto </returns>
        /// 
        [DALTATOPermissionAction((int)RecruitmentPrivileges.CompanySizeView)]
        [HttpGet]
        public async Task<IActionResult> GetCompanySizes()
        {
            try
            {
                IList<CompanySizeDto> Result = this._appService.GetAll();

                return this.GetOk(Result);
            }

            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }


        }

        #endregion
        #region Get
        /// <summary>
        /// Tagged with CompanySizeEdit rather than CompanySizeView, so a single-record read carries
        /// the edit privilege code.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.CompanySizeEdit)]
        // GET: api/CompanySize/5  
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)

        {

            try
            {

                var result = this._appService.GetById(id);

                return this.GetOk(result);
            }

            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }

        }
        #endregion
        #region Put
        /// <summary>
        /// Carries the Edit and Save privilege codes; the route id and the body DTO reach Save as
        /// separate arguments and are not checked against each other here.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.CompanySizeEdit, (int)RecruitmentPrivileges.CompanySizeSave)]
        // PUT: api/CompanySize/5
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, CompanySizeDto value)

        {

            // Stamped before the try block, so a failure here is not turned into a GetProblem
            // response; the client's audit data is replaced with ActionBy, ActionDate and
            // FillOptions.Update.
            value.Audit = CreateModifyDto.CreateFactory(this.ActionBy

                     , this.ActionDate

                     , SharedKernel.Global.FillOptions.Update);
            try
            {
                // Must precede Save, which receives only the DTO and id and so has no other way to
                // get this request's audit context.
                this._appService.LogData = LogData.CreateLogData(this.IPAddress
                 , this.ActionBy
                 , this.MenuCode
                 , this.WinUserName
                 , this.IsAuditingDataEnabled);

                this._appService.Save(value, id);

                return this.GetOk(value);
            }

            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }
        }
        #endregion

        #region  Post
        /// <summary>
        /// Carries the Add and Save privilege codes and binds the DTO explicitly from the body.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.CompanySizeAdd, (int)RecruitmentPrivileges.CompanySizeSave)]
        // POST: api/CompanySize
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] CompanySizeDto value)

        {
            // FillOptions.Insert marks this stamp as a creation; as in Put it runs outside the try
            // block.
            value.Audit = CreateModifyDto.CreateFactory(this.ActionBy

                 , this.ActionDate

                 , SharedKernel.Global.FillOptions.Insert);

            try
            {
                this._appService.LogData = LogData.CreateLogData(this.IPAddress
                 , this.ActionBy
                 , this.MenuCode
                 , this.WinUserName
                 , this.IsAuditingDataEnabled);

                // The overload without an id is the insert path; the update in Put passes the
                // route id.
                this._appService.Save(value);

                return this.GetOk(value);
            }

            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }

        }
        #endregion

        #region  Delete
        /// <summary>
        /// The route id goes to Remove after LogData is set; success returns the HttpStatusCode.OK
        /// value, not the deleted record.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.CompanySizeDelete)]
        // DELETE: api/CompanySize/5
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {

            try
            {
                this._appService.LogData = LogData.CreateLogData(this.IPAddress
                 , this.ActionBy
                 , this.MenuCode
                 , this.WinUserName
                 , this.IsAuditingDataEnabled);

                this._appService.Remove(id);

                return this.GetOk(HttpStatusCode.OK);
            }

            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }

        }

        #endregion

        #region GetCompanySizeSearch
        /// <summary>
        /// Sends the shared QuickSearchDto criteria unchanged to GetAllSearch.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.CompanySizeView)]
        [Route("GetCompanySizeSearch")]
        [HttpPost]
        public async Task<IActionResult>
          GetCompanySizeSearch(QuickSearchDto search)

        {

            try
            {
                var result = this._appService.GetAllSearch(search);

                return this.GetOk(result);
            }

            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }

        }
        #endregion

        #region GetCompanySizeList
        /// <summary>
        /// Calls GetAllList, a different service method from the GetAll behind GetCompanySizes, and
        /// returns its result through GetOk.
        /// </summary>
        [Route("GetCompanySizeList")]
        [HttpGet]
        public async Task<IActionResult>
          GetCompanySizeList()

        {
            try
            {
                var result = this._appService.GetAllList();

                return this.GetOk(result);
            }

            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }


        }
        #endregion
    }
}
