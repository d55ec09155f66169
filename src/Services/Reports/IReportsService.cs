/*
 * Declares async reporting queries over sales, payments, sales items, stock, store items, item
 * profit and expenses, along with lookups of users, locations and stores.
 */
using MimeTor.Models;
using SQLite;
using static SQLite.SQLite3;

namespace MimeTor.Services.Reports;

public interface IReportsService
{
    Task<List<SaleSummary>> SalesSummaryByDate(string date);

    Task<List<Tblpaidvia>> SalesPaymentByDate(string date);

    /// <summary>
    /// Takes a user string as well as the date, unlike the date-only payment query.
    /// </summary>
    Task<List<Tblpaidvia>> SalesPaymentByUser(string date, string user);

    Task<List<User>> GetUsersAsync();

    Task<List<Locations>> GetLocationsAsync();

    Task<List<SalesItemView>> SalesItemViewAllByDate(string date);

    Task<List<SalesItemView>> SalesItemViewLocationByDate(string date, int locationId);

    Task<List<Stores>> GetStores();

    /// <summary>
    /// These three overloads differ only by parameter, so a call with a string resolves to the date
    /// version and one with an int resolves to the store id version.
    /// </summary>
    Task<List<tblInventory>> StockValuationByDate();

    Task<List<tblInventory>> StockValuationByDate(string date);

    Task<List<tblInventory>> StockValuationByDate(int storeId);

    Task<List<TblStoreItems>> GetStoreStock();

    Task<List<TblStoreItems>> GetStoreStock(int storeId);

    Task<List<ReportsSalesByItemProfit>> GetItemsProfit(string date);

    Task<List<ReportsSalesByItemProfit>> GetItemsProfit(string date, int locationId);

    /// <summary>
    /// Expenses use a separately named method per location rather than an overload.
    /// </summary>
    Task<List<tblExpenses>> GetExpenses(string date);

    Task<List<tblExpenses>> GetExpensesByLocation(string date, int locationId);
    /// <summary>
    /// Takes both a from and a to date string, unlike the single-date queries above.
    /// </summary>
    Task<List<PlViewModel>> CollectionPlViewModel(string dateFrom, string dateTo);
}
