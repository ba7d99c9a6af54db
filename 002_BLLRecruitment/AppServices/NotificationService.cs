/*
 * Stores notification entities: Save adds the given entity to the unit of work's
 * notificationRepository and does not call Commit, so persisting it depends on whatever commits
 * this unit of work later.
 */
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DALTATO.ArchitectureBase.IRepositories;
using AutoMapper;
using DALTATO.ArchitectureBase.Dto;

namespace BLL.Recruitment.AppServices
{
   public class NotificationService :INotificationService
   {
        private readonly IUnitOfWork unitOfWork;
        private readonly IMapper mapper;

        public NotificationService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            this.unitOfWork = unitOfWork;
            this.mapper = mapper;
        }

        public void Save(DAL.Recruitment.Entities.Notification model, int id = 0)
        {            
                unitOfWork.notificationRepository.Add(model);            
        }
       }
}
