// Stand-in for the ERP framework's integration manager (DALTATO.Integration); the module calls nothing on it.
namespace DALTATO.Integration
{
    public interface IIntegrationManagerForCore
    {
    }

    public class IntegrationManagerForCore : IIntegrationManagerForCore
    {
    }
}
