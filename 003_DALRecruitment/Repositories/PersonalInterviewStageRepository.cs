/*
 * Reads personal interview stages and their evaluation rows through an injected
 * RecruitmentContext, and disposing the repository disposes that context. Every lookup is keyed by
 * PersonalInterviewStageCode. GetById returns the whole entity, and GetPersonalInterviewStageName
 * returns only the name in the current header language. GetEvaluationInterviewStage returns a
 * query that is not yet run, so the caller can compose it further while the context is still
 * alive.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using SharedKernel.Recruitment;
using DALTATO.ArchitectureBase.IRepositories;
using DALTATO.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.Repositories
{
    public class PersonalInterviewStageRepository : IPersonalInterviewStageRepository<PersonalInterviewStages>
    {
        private RecruitmentContext _context;
        public PersonalInterviewStageRepository(RecruitmentContext context)
        {
            _context = context;
        }

        public void Add(PersonalInterviewStages entity)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            // The field is null after the first dispose, so repeated calls stop here.
            if (_context == null)
                return;

            _context.Dispose();
            _context = null;
        }

        public void Edit(PersonalInterviewStages entity)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<PersonalInterviewStages> GetAll()
        {
            throw new NotImplementedException();
        }

        public IQueryable<PersonalInterviewStages> GetAllQueryable()
        {
            throw new NotImplementedException();
        }

        public PersonalInterviewStages GetById(int PersonalInterviewStageCode)
        {
            // Returns null when no stage has the given code.
            return _context.Rec_PersonalInterviewStages.FirstOrDefault(p => p.PersonalInterviewStageCode == PersonalInterviewStageCode);
        }

        public void Remove(PersonalInterviewStages entity)
        {
            throw new NotImplementedException();
        }
        public string GetPersonalInterviewStageName(int personalInterviewStageCode)
        {

            // The Select picks Arabic_Name when HeaderDataProperties.CurrentLanguage is Arabic and
            // Name otherwise. SingleOrDefault gives null when no stage matches and throws when two
            // stages share the code.
            return _context.Rec_PersonalInterviewStages.Where(p => p.PersonalInterviewStageCode == personalInterviewStageCode)
                .Select(p => HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name).SingleOrDefault();
        }

        public IQueryable<EvaluationInterviewStage> GetEvaluationInterviewStage(int? parameterTypeCode, int personalInterviewStageCode)
        {
            // The parameter-type condition goes to WhereIf with parameterTypeCode.HasValue as its
            // flag, while the stage-code filter after it is always applied.
            return _context.EvaluationInterviewStages.WhereIf(parameterTypeCode.HasValue, p => p.EvaluationParameterNavigation.ParameterTypeCode == parameterTypeCode
            ).Where(p => p.PersonalInterviewStageCode == personalInterviewStageCode).AsQueryable();
        }
    }
}
