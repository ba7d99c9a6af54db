/*
 * Removing by entity delegates to removal by the entity's RecruitJobCode.
 */
using DAL.Recruitment.Entities;

namespace DAL.Recruitment.Repositories
{
    public partial class RecruitJobRepository
    {
        public void Remove(RecruitJob entity)
        {
            Remove(entity.RecruitJobCode);
        }
    }
}
