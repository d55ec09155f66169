using MimeTor.Database.Models;

namespace MimeTor.Database.Repository.Units;
public interface IDbUnitsService
{
    /// <summary>
    /// Units come from the local database; the update and upload methods are synchronous despite
    /// their Async names.
    /// </summary>
    Task<IEnumerable<Models.Units>> GetUnitsAsync();
    bool UpdateUnitsAsync(Models.Units updateUnit);
    bool UploadUnitsAsync(List<Models.Units> units);
}
