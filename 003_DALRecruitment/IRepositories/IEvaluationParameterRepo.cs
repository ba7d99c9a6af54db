/*
 * Declares read access to evaluation parameters: all of them, or one by its code.
 * EvaluationParameter is the interface's type parameter and is bound by the implementer.
 */
using DALTATO.ArchitectureBase.IRepositories;
using System;
using System.Collections.Generic;

namespace DAL.Recruitment.IRepositories
{
    public interface IEvaluationParameterRepo<EvaluationParameter> : IDisposable, IDomainRepository<EvaluationParameter>
    {
        IEnumerable<EvaluationParameter> GetAll();

        EvaluationParameter GetById(int evaluationParameterCode);
    }
}
