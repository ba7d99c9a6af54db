/*
 * Gives a service a settable LogData object from the recruitment data layer.
 */
using DAL.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface ILogData
    {
        LogData LogData { get; set; }
    }
}
