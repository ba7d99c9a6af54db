// Stand-in for the ERP framework's API controller base (DALTATO.ApiCoreBase.DALTATOControllerBaseController); request headers stand in for the ERP sign-in.
using System;
using System.Threading.Tasks;
using DALTATO.Exceptions;
using DALTATO.Integration;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace DALTATO.ApiCoreBase
{
    [ApiController]
    [Route("api/[controller]")]
    public abstract class DALTATOControllerBaseController : ControllerBase
    {
        private readonly IConfiguration _configuration;

        protected DALTATOControllerBaseController(IConfiguration configuration, IIntegrationManagerForCore integrationManager)
        {
            _configuration = configuration;
        }

        protected int ActionBy => HeaderInt("UserCode");
        protected int MenuCode => HeaderInt("MenuCode");
        protected DateTime ActionDate => DateTime.Now;
        protected string IPAddress => HttpContext?.Connection.RemoteIpAddress?.ToString();
        protected string WinUserName => HttpContext?.Request.Headers["WinUserName"].ToString();
        protected bool IsAuditingDataEnabled => _configuration.GetValue<bool>("IsAuditingDataEnabled");

        private int HeaderInt(string name)
        {
            return int.TryParse(HttpContext?.Request.Headers[name].ToString(), out var value) ? value : 0;
        }

        protected DateTime GetClientDateTime(DateTime utcDateTime)
        {
            return DateTime.SpecifyKind(DateTime.SpecifyKind(utcDateTime, DateTimeKind.Utc).ToLocalTime(), DateTimeKind.Unspecified);
        }

        protected IActionResult GetOk(object value)
        {
            return Ok(value);
        }

        protected Task<IActionResult> GetProblem(Exception ex)
        {
            IActionResult result = ex is CustomException
                ? BadRequest(ex.Message)
                : StatusCode(StatusCodes.Status500InternalServerError, ex.Message);
            return Task.FromResult(result);
        }
    }
}
