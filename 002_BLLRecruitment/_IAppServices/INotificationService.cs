/*
 * Declares a single save that takes a data-layer Notification entity directly rather than a DTO.
 */
namespace BLL.Recruitment._IAppServices
{
    public interface INotificationService
    {
        void Save(DAL.Recruitment.Entities.Notification model, int id = 0);
    }
}
