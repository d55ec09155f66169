/*
 * Temporary item store that clears all items, saves a StockItem batch and reads it back as
 * StockItems, all asynchronously.
 */
using MimeTor.Database.Models;
using MimeTor.Models;

namespace MimeTor.Database.Repository.Inventories;
public interface IDbInventoryService
{
    Task<bool> RemoveAllItems();
    Task<bool> SaveItemsTempAsync(IEnumerable<StockItem> items);
    Task<IEnumerable<StockItems>> GetAllItemsTempAsync();
}
