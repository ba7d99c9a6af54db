/*
 * Declares a read of the first endorsement record and a save whose id defaults to 0.
 */
using Models.Recruitment;

namespace BLL.Recruitment._IAppServices
{
    public interface IEndorsementService : ILogData
    {
        EndorsementDto GetFirstEndorsement();
        int Save(EndorsementDto model, int id = 0);
    }
}
