/*
 * Replaces and reads the local StockItems table: incoming StockItem objects are mapped field by
 * field into StockItems rows and bulk-inserted, and callers can clear the table or read it back.
 * Each call opens an async connection from Connector and closes it before returning, and save
 * failures are shown as an alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MimeTor.Database.Models;
using MimeTor.Models;
using MimeTor.Services.Helper;

namespace MimeTor.Database.Repository.Inventories;

public class DbInventoryService : IDbInventoryService
{
    private readonly IAlertService _notifyService;
    private SQLite.SQLiteAsyncConnection _connection;

    public DbInventoryService(IAlertService notifyService)
    {
        _notifyService = notifyService;
    }

    public async Task<bool> RemoveAllItems()
    {
        _connection = GetConnectionAsync();
        var res = await _connection.ExecuteAsync("DELETE FROM StockItems");

        await _connection.CloseAsync();
        // ExecuteAsync returns the number of deleted rows, so clearing a table that is already
        // empty reports false.
        return res > 0;
    }

    public async Task<bool> SaveItemsTempAsync(IEnumerable<StockItem> items)
    {
        try
        {
            _connection = GetConnectionAsync();
            // Id 0 leaves the auto-increment key to SQLite.
            var stockItems = items.Select(item => new StockItems()
            {
                Id = 0,
                ItemName = item.stk_description,
                Price = item.stk_sale_price_one,
                StockCode = item.stk_code,
                StockId = item.stock_itemid,
                Uom = item.uom
            }).ToList();

            // The true flag runs every insert in one transaction; the result is the inserted
            // count, so an empty input returns false.
            var res = await _connection.InsertAllAsync(stockItems, true);
            await _connection.CloseAsync();
            return res > 0;
        }
        catch (Exception exception)
        {
            await _connection.CloseAsync();
            await _notifyService.ShowAlertAsync(exception.Message, "Error Saving", "OK");
            return false;
        }
    }

    public async Task<IEnumerable<StockItems>> GetAllItemsTempAsync()
    {
        var connection = GetConnectionAsync();
        var items = await connection.QueryAsync<StockItems>("Select * from StockItems");
        await connection.CloseAsync();
        return items;
    }

    private static SQLite.SQLiteAsyncConnection GetConnectionAsync()
    {
        return Connector.GetConnectionAsync();
    }
}
