/*
 * Declares async inventory operations: saving lists of stock items or units, each answered by a
 * flag-and-message tuple, and reading them back.
 */
using MimeTor.Models;

namespace MimeTor.Services.Inventory;

public interface IInventoryService
{
    Task<Tuple<bool,string>> SaveUpdateInventory(List<StockItem> items);

    Task<Tuple<bool, string>> SaveUnits(List<Unit> units);

    Task<IEnumerable<StockItem>> GetStockItems();
    Task<IEnumerable<StockItem>> GetStockItems(string filter);

    Task<IEnumerable<Unit>> GetUnits();
}
