/*
 * Edits by id: it writes the id into the passed entity's QuestionTemplateCode, then delegates to
 * the entity-only Edit overload.
 */
using DAL.Recruitment.Entities;

namespace DAL.Recruitment.Repositories
{
    public partial class QuestionTemplateRepository
    {
        public void Edit(int id, QuestionTemplate entity)
        {
            entity.QuestionTemplateCode = id;
            Edit(entity);
        }
    }
}
