/*
 * Accepts endorsement records over HTTP and hands them to IEndorsementService for saving; it also
 * reads the first endorsement. Both write actions stamp the DTO with ActionBy and a
 * client-adjusted time from GetClientDateTime(DateTime.UtcNow). They then set LogData on the
 * service and call Save, and any exception becomes the awaited GetProblem result.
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
using System.Threading.Tasks;

namespace API.Recruitment.Controllers
{
    /// EndorsementController
    public class EndorsementController : DALTATOControllerBaseController
    {

        private readonly IEndorsementService _appService;

        public EndorsementController(IEndorsementService appService, IConfiguration configuration,
            IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [DALTATOPermissionAction(DALTATOPermissions.Endorsement_Update)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, EndorsementDto value)
        {
            try
            {
                // Converts the current UTC time through the base class instead of using
                // ActionDate. Only the modification fields are set on update, and creation fields
                // stay as the client sent them.
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
                value.ModificationDate = clientDateTime;
                value.ModifiedBy = ActionBy;
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }
        /// <summary>
        /// Guarded by the same Endorsement_Update permission as Put. Only the creation fields are
        /// filled, and Save receives 0 as the id.
        /// </summary>
        [DALTATOPermissionAction(DALTATOPermissions.Endorsement_Update)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] EndorsementDto value)
        {
            try
            {
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
                value.CreationDate = clientDateTime;
                value.CreatedBy = ActionBy;
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, 0);
                return GetOk(value);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }


        [HttpGet]
        [Route("GetFirstEndorsement")]
        public async Task<IActionResult> GetFirstEndorsement()
        {
            try
            {
                // No permission attribute is applied to this action, and the service result is
                // returned through GetOk unchanged.
                var result = _appService.GetFirstEndorsement();
                return GetOk(result);
            }
            catch (Exception e)
            {
                return await GetProblem(e);
            }
        }
    }
}
