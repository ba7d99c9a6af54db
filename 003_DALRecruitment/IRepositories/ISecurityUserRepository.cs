/*
 * Security user repository contract for querying, lookup by one code or a list of codes, editing,
 * and filtering by a byte general type. SecurityUser is the type parameter.
 */
using DALTATO.ArchitectureBase.IRepositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.IRepositories
{
    public interface ISecurityUserRepository<SecurityUser> : IDisposable, IDomainRepository<SecurityUser>
    {
        IQueryable<SecurityUser> GetAllQueryable();
        SecurityUser GetById(int userCode);
        void Edit(SecurityUser entity);
        List<SecurityUser> GetUsersByIds(List<int> ids);
        List<SecurityUser> GetUsersByGeneralType(byte generalTypeCode);
    }
}
