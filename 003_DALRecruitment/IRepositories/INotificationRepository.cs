/*
 * Notification repository contract that adds Add; Notification is a type parameter, not a concrete
 * entity type.
 */
using DALTATO.ArchitectureBase.IRepositories;
using System;

namespace DAL.Recruitment.IRepositories
{
    public interface INotificationRepository<Notification> : IDisposable, IDomainRepository<Notification>
    {
        void Add(Notification entity);
    }
}
