/*
 * Synchronous read and update of a single Settings record, with the update returning success.
 */
using MimeTor.Database.Models;

namespace MimeTor.Database.Repository.Settings;
public interface ISettingsService
{
    Models.Settings GetSettings();
    bool UpdateSettings(Models.Settings setting);
}
