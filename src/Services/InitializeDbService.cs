/*
 * Creates each local SQLite table from its model type, opening a new connection per table through
 * Connector. SqlLite hands that same database to repositories. Failures don't throw: CreateTable
 * shows the exception text in an alert and returns false, and only the three bool-returning
 * methods pass that result on.
 */
using MimeTor.Database.Models;
using MimeTor.Services.Helper;

namespace MimeTor.Services;

/// <summary>
/// Creates the local tables; a failure is shown through the alert service.
/// </summary>
public class InitializeDbService : IDbInitService
{
    private readonly IAlertService _alert;

    public InitializeDbService(IAlertService alert)
    {
        _alert = alert;
    }

    public bool CreateProfileTable() => CreateTable<Settings>();

    public bool CreateOrderItemsTable() => CreateTable<OrderItems>();

    public bool CreateOrderSummaryTable() => CreateTable<OrderSummary>();

    public void CreateNumberTable() => CreateTable<Numbering>();

    public void CreateUnitsTable() => CreateTable<Units>();

    public void CreateCustomersTable() => CreateTable<Customer>();

    public void CreateItemsTable() => CreateTable<StockItems>();

    public void CreateTempCustomersTable() => CreateTable<TempCustomer>();

    private bool CreateTable<T>() where T : new()
    {
        try
        {
            var connection = Connector.GetConnection();
            // sqlite-net creates the table only if it is absent and adds any missing columns, so
            // calling this again on an existing database keeps its rows.
            connection.CreateTable<T>();
            connection.Close();
            return true;
        }
        catch (Exception exception)
        {
            // ShowAlert does not wait, so false is returned before the user closes the alert.
            _alert.ShowAlert("Database Error", exception.Message, "OK");
            return false;
        }
    }
}

/// <summary>
/// The app's database, as the repositories get it through DependencyService.
/// </summary>
public class SqlLite : ISqlLite
{
    /// <summary>
    /// Each call opens a new connection on the same file, which the caller then holds.
    /// </summary>
    public SQLite.SQLiteConnection GetConnection() => Connector.GetConnection();

    public SQLite.SQLiteAsyncConnection GetConnectionAsync() => Connector.GetConnectionAsync();
}
