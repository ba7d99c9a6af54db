/*
 * Provides list, single lookup, search, create, update and delete endpoints for company domains,
 * each forwarding to one call on an injected ICompanyDomainService and returning its result, or
 * the base controller's GetProblem response when an exception is caught. Create and update first
 * overwrite the DTO's Audit with the acting user, the action date and an Insert or Update fill
 * option, then set LogData on the service, then call Save. Save with an id is used for update and
 * Save without one for insert. Delete sets LogData before calling Remove, and a separate query
 * returns the service's bool for whether a domain id appears in jobs.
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

    public class CompanyDomainController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Set only in the constructor; LogData is the one property the write actions assign on it.
        /// </summary>
        private readonly ICompanyDomainService _appService;
        public CompanyDomainController(ICompanyDomainService appService
            , IConfiguration configuration
            , IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            this._appService = appService;

        }

        #region GetAll
        // GET: api/CompanyDomain
        /// <summary>
        /// This service helps to show all Company Domain list
        /// </summary>
        /// <returns> return CompanyDomainDto </returns>
        /// 
        [DALTATOPermissionAction((int)RecruitmentPrivileges.CompanyDomainView)]
        [HttpGet]
        public async Task<IActionResult> GetCompanyDomains()
        {
            try
            {
                IList<CompanyDomainDto> Result = this._appService.GetAll();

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
        /// Tagged with CompanyDomainEdit rather than CompanyDomainView, so reading a single domain
        /// carries the edit privilege code.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.CompanyDomainEdit)]
        // GET: api/CompanyDomain/5  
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
        /// Carries both the Edit and Save privilege codes; the route id and the DTO are passed to
        /// Save separately, and this action does not compare the id with anything inside the DTO.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.CompanyDomainEdit, (int)RecruitmentPrivileges.CompanyDomainSave)]
        // PUT: api/CompanyDomain/5
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, CompanyDomainDto value)

        {
            // Runs before the try block, so any exception from this step reaches the framework
            // instead of GetProblem; any audit data the client sent is replaced with the acting
            // user, ActionDate and FillOptions.Update.
            value.Audit = CreateModifyDto.CreateFactory(this.ActionBy

            , this.ActionDate

            , SharedKernel.Global.FillOptions.Update);

            try
            {
                // Assigned before Save because Save receives only the DTO and the id, not the
                // request's IP address, user, menu code, Windows user name or auditing switch.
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
        /// Carries both the Add and Save privilege codes; [FromBody] binds the DTO from the request
        /// body.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.CompanyDomainAdd, (int)RecruitmentPrivileges.CompanyDomainSave)]
        // POST: api/CompanyDomain
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] CompanyDomainDto value)

        {

            // Same stamping as Put, with FillOptions.Insert, and likewise outside the try block.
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

                // Called without an id, which is what separates this insert from the update in
                // Put.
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
        /// The id comes from the route; LogData is set before Remove, and on success the body
        /// passed to GetOk is the HttpStatusCode.OK value rather than the removed record.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.CompanyDomainDelete)]
        // DELETE: api/CompanyDomain/5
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

        #region Search
        /// <summary>
        /// Uses the shared QuickSearchDto criteria rather than a domain-specific search type,
        /// handing them unchanged to GetAllSearch.
        /// </summary>
        [DALTATOPermissionAction((int)RecruitmentPrivileges.CompanyDomainView)]
        [Route("GetCompanyDomainSearch")]
        [HttpPost]
        public async Task<IActionResult> GetCompanyDomainSearch(QuickSearchDto search)
        {
            try
            {
                var result = this._appService
                   .GetAllSearch(search);

                return this.GetOk(result);
            }

            catch (Exception ex)
            {
                return await this.GetProblem(ex);
            }


        }
        #endregion

        #region IsCompanyDomainExistinJobs
        /// <summary>
        /// The route has no placeholder, so id is bound from the query string; the bool from the
        /// service is returned through GetOk.
        /// </summary>
        [Route("IsCompanyDomainExistinJobs")]
        [HttpGet]
        public async Task<IActionResult> IsCompanyDomainExistinJobs(int id)
        {
            try
            {
                bool result = this._appService.IsCompanyDomainExistinJobs(id);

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
