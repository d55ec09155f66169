/*
 * Reads, updates and bulk-inserts unit-of-measure rows through connections from the ISqlLite
 * dependency service. Each method opens a connection per call and closes it before returning.
 * Success is shown as a toast and failure as an alert, and the boolean result tells the caller
 * which one happened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MimeTor.Database.Models;
using MimeTor.Services;
using MimeTor.Services.Helper;
using SQLite;

namespace MimeTor.Database.Repository.Units;

public class DbUnitsService : IDbUnitsService
{
    private readonly IAlertService _notifyService;
    private SQLiteConnection _connection;
    private IToastMessage _toastMessage;

    public DbUnitsService(IAlertService notifyService)
    {
        _notifyService = notifyService;
        _toastMessage = DependencyService.Get<IToastMessage>();
    }

    public async Task<IEnumerable<Models.Units>> GetUnitsAsync()
    {
        var connection = GetConnectionAsync();
        var units = await connection.QueryAsync<Models.Units>("Select * from Units");
        await connection.CloseAsync();

        return units;
    }

    /// <summary>
    /// Runs synchronously; the row is matched on its Id primary key, so a zero Id updates nothing.
    /// </summary>
    public bool UpdateUnits(Models.Units updateUnit)
    {
        _connection = GetConnection();

        try
        {
            _connection.Update(updateUnit);
            _connection.Close();
            _toastMessage.ShortToast("Unit updated Successfully");
            return true;
        }
        catch (Exception exception)
        {
            _connection.Close();
            _notifyService.ShowAlert(exception.Message, "Error Saving Units", "OK");
            return false;
        }
    }

    public bool UploadUnits(List<Models.Units> units)
    {
        _connection = GetConnection();

        try
        {
            // Each unit is inserted on its own with no transaction, so an exception partway keeps
            // the units already inserted and returns false; an empty list still toasts and returns
            // true.
            foreach (var unit in units)
            {
                // Insert never matches existing rows, so uploading the same list twice stores
                // duplicates; SQLite assigns each AutoIncrement Id.
                _connection.Insert(unit);
            }
            _toastMessage.ShortToast("Unit added Successfully");
            _connection.Close();
        }
        catch (Exception exception)
        {
            _connection.Close();
            _notifyService.ShowAlert(exception.Message, "Error Saving Units", "OK");
            return false;
        }

        return true;
    }

    private static SQLiteAsyncConnection GetConnectionAsync()
    {
        return DependencyService.Get<ISqlLite>().GetConnectionAsync();
    }

    private static SQLiteConnection GetConnection()
    {
        return DependencyService.Get<ISqlLite>().GetConnection();
    }
}
