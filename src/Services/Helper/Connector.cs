using SQLite;

namespace MimeTor.Services.Helper;

/// <summary>
/// Opens the app's local database and holds who is using the app.
/// </summary>
public static class Connector
{
    private static string DbPath =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "velrevio_order_v1.db3");

    /// <summary>
    /// Filled from the Settings row when the app starts.
    /// </summary>
    public static CurrentUser CurrentUser { get; } = new();

    /// <summary>
    /// True when the saved app type is the shop owner's, who gets the dashboard and reports.
    /// </summary>
    public static bool ShowReports => Preferences.Get("type", "") == "PosSales";

    public static SQLiteConnection GetConnection() => new(DbPath);

    public static SQLiteAsyncConnection GetConnectionAsync() => new(DbPath);
}

public class CurrentUser
{
    public string Admin { get; set; }
    public string SalesRep { get; set; }
    public string Profile { get; set; }
}
