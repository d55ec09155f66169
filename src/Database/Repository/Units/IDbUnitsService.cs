using MimeTor.Database.Models;

namespace MimeTor.Database.Repository.Units;
public interface IDbUnitsService
{
    /// <summary>
    /// Units come from the local database; the update and upload methods are synchronous.
    /// </summary>
    Task<IEnumerable<Models.Units>> GetUnitsAsync();
    bool UpdateUnits(Models.Units updateUnit);
    bool UploadUnits(List<Models.Units> units);
}
