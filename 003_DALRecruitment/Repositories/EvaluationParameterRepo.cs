/*
 * Reads and stages changes to evaluation parameters through the injected context. Add, Edit and
 * Remove only change tracked state, so nothing is written until the context saves. Dispose
 * disposes that shared context and clears the field, which makes repeated calls harmless.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Recruitment.Repositories
{
    public class EvaluationParameterRepo : IEvaluationParameterRepo<EvaluationParameter>
    {
        private RecruitmentContext _context;

        public EvaluationParameterRepo(RecruitmentContext context)
        {
            _context = context;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;

            if (_context == null) return;

            _context.Dispose();
            _context = null;
        }
        public void Add(EvaluationParameter entity)
        {
            _context.Rec_EvaluationParameters.Add(entity);
        }

        public void Edit(EvaluationParameter entity)
        {
            // Loads the stored row by its code so its values can be overwritten in place.
            var storedParameter = _context.Rec_EvaluationParameters.SingleOrDefault(c => c.EvaluationParameterCode == entity.EvaluationParameterCode);
            // SetValues copies scalar properties from the incoming object, and only values that
            // actually differ are marked modified.
            _context.Entry(storedParameter).CurrentValues.SetValues(entity);
        }

        public IEnumerable<EvaluationParameter> GetAll()
        {
            // Materializes the whole table into a list at call time.
            return _context.Rec_EvaluationParameters.ToList();
        }

        public EvaluationParameter? GetById(int evaluationParameterCode)
        {
            return _context.Rec_EvaluationParameters.FirstOrDefault(x => x.EvaluationParameterCode == evaluationParameterCode);
        }

        public void Remove(EvaluationParameter entity)
        {
            _context.Rec_EvaluationParameters.Remove(entity);
        }

     
    }
}
