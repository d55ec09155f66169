/*
 * Loads and saves the single application Settings row over a synchronous connection from ISqlLite.
 * Reads take the table's first row, and a save inserts it when the table is empty and otherwise
 * overwrites it under that row's Id.
 */
using System.Linq;
using MimeTor.Database.Models;
using MimeTor.Services;
using MimeTor.Services.Helper;
using SQLite;

namespace MimeTor.Database.Repository.Settings;

public class SettingsService:ISettingsService
{
    private readonly IAlertService _notifyService;
    private SQLiteConnection _connection;
    private readonly IToastMessage _toastMessage;

    public SettingsService(IAlertService notifyService)
    {
        _notifyService = notifyService;
        _toastMessage = DependencyService.Get<IToastMessage>();
    }

    public Models.Settings GetSettings()
    {
        _connection = GetConnection();
        // GetOnSettings reads the _connection field, so the field must be assigned first; an empty
        // table returns null.
        var settings = GetOnSettings();
        _connection.Close();
        return settings;
    }

    public bool UpdateSettings(Models.Settings setting)
    {
        _connection = GetConnection();
        var prevSettings = GetOnSettings();

        if (prevSettings == null)
        {
         
            _connection.Insert(setting);
            _connection.Close();
            _toastMessage.ShortToast("Settings added Successfully");
            return true;
        }
        else
        {
            // Copying the stored Id keeps the update on the existing row even when the caller's
            // object carries another Id.
            setting.Id = prevSettings.Id;
            _connection.Update(setting);
            _connection.Close();
            _notifyService.ShowAlert("Success","Settings updated Successfully","OK");
            return true;
        }
    }

    private static SQLiteConnection GetConnection()
    {
        return DependencyService.Get<ISqlLite>().GetConnection();
    }

    private Models.Settings GetOnSettings()
    {
        var query = _connection.FindWithQuery<Models.Settings>("Select * from Settings limit 1");

        return query;
    }
}
