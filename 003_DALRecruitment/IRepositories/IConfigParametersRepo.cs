/*
 * Declares a key-based configuration lookup that returns an untyped object, so callers must cast
 * the value themselves.
 */
namespace DAL.Recruitment.IRepositories
{
    public interface IConfigParametersRepo
    {
        object GetConfigParameterValueByKey(string key);
    }
}
