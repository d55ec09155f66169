/*
 * Creates the app's SQLite tables, three of them reporting success as bool, while ISqlLite
 * supplies synchronous and asynchronous SQLite connections.
 */
using SQLite;

namespace MimeTor.Services;
public interface IDbInitService
{
    bool CreateProfileTable();

    bool CreateOrderItemsTable();

    bool CreateOrderSummaryTable();

    void CreateNumberTable();
    void CreateUnitsTable();
    void CreateCustomersTable();
    void CreateItemsTable();
    void CreateTempCustomersTable();
}

public interface ISqlLite
{
    SQLiteConnection GetConnection();

    SQLiteAsyncConnection GetConnectionAsync();
}
