/*
 * Reads report data from a web API through the injected HttpClient. This covers sales, payments,
 * item profit, expenses, stock valuation and store stock, plus the user, location and store lists.
 * Each method builds a path or query string, sends one GET and deserializes the JSON body into a
 * list. Single-day methods pass the same date as both dateFrom and dateTo, so the server gets a
 * one-day range. Caller dates are inserted as given, without escaping or a today fallback. Only
 * two StockValuationByDate overloads compute today's date themselves.
 */
using MimeTor.Models;
using System.Net.Http.Json;

namespace MimeTor.Services.Reports;

public class ReportsService : IReportsService
{
    private readonly HttpClient _client;

    public ReportsService(HttpClient client)
    {
        _client = client;
    }

    public async Task<List<SaleSummary>> SalesSummaryByDate(string date)
    {
        // Unlike the order and purchase services, there is no blank-date fallback here. The date
        // string goes straight into the path segment.
        var response = await _client.GetAsync($"api/sales/getbydate/{date}/v1");

        return await response.Content.ReadFromJsonAsync<List<SaleSummary>>();
    }

    public async Task<List<Tblpaidvia>> SalesPaymentByDate(string date)
    {
        // The query string is built separately and appended after the version segment. The
        // resulting URL ends in v1?dateFrom=...&dateTo=....
        string url = $"?dateFrom={date}&dateTo={date}";
        var response = await _client.GetAsync($"api/sales/bypayment/bydate/v1{url}");
        return await response.Content.ReadFromJsonAsync<List<Tblpaidvia>>();
    }

    public async Task<List<Tblpaidvia>> SalesPaymentByUser(string date, string user)
    {
        // user is escaped, so a name containing '&', '=' or spaces stays one query value.
        string url = $"?dateFrom={date}&dateTo={date}&user={Uri.EscapeDataString(user)}";
        var response = await _client.GetAsync($"api/sales/bypayment/bydate/user/v1{url}");
        return await response.Content.ReadFromJsonAsync<List<Tblpaidvia>>();
    }

    public async Task<List<User>> GetUsersAsync()
    {
        var response = await _client.GetAsync($"api/admin/getall/v1");
        return await response.Content.ReadFromJsonAsync<List<User>>();
    }

    public async Task<List<Locations>> GetLocationsAsync()
    {
        var response = await _client.GetAsync($"api/branch/getall/v1");
        return await response.Content.ReadFromJsonAsync<List<Locations>>();
    }

    public async Task<List<SalesItemView>> SalesItemViewAllByDate(string date)
    {
        string url = $"?dateFrom={date}&dateTo={date}";
        var response = await _client.GetAsync($"api/sales/getall/byitems/v1{url}");
        return await response.Content.ReadFromJsonAsync<List<SalesItemView>>();
    }

    public async Task<List<SalesItemView>> SalesItemViewLocationByDate(string date, int locationId)
    {
        // locationId is an int, so it needs no escaping. Zero or negative ids are sent unchanged.
        string url = $"?dateFrom={date}&dateTo={date}&LocationId={locationId}";
        var response = await _client.GetAsync($"api/sales/getall/byitems/location/v1{url}");
        return await response.Content.ReadFromJsonAsync<List<SalesItemView>>();
    }

    public async Task<List<ReportsSalesByItemProfit>> GetItemsProfit(string date)
    {
        string url = $"?dateFrom={date}&dateTo={date}";
        var response = await _client.GetAsync($"api/sales/items/profit/bydate/v1{url}");
        return await response.Content.ReadFromJsonAsync<List<ReportsSalesByItemProfit>>();
    }

    public async Task<List<ReportsSalesByItemProfit>> GetItemsProfit(string date, int locationId)
    {
        // This endpoint takes the key spelled locationId, while SalesItemViewLocationByDate sends
        // LocationId.
        string url = $"?dateFrom={date}&dateTo={date}&locationId={locationId}";
        var response = await _client.GetAsync($"api/sales/items/profit/bylocation/v1{url}");
        return await response.Content.ReadFromJsonAsync<List<ReportsSalesByItemProfit>>();
    }

    public async Task<List<Stores>> GetStores()
    {
        var response = await _client.GetAsync($"api/store/stores/getall/v1");
        return await response.Content.ReadFromJsonAsync<List<Stores>>();
    }

    public async Task<List<tblInventory>> StockValuationByDate()
    {
        // DateTime.Now is the client machine's local time. Near midnight, the day sent depends on
        // the client's time zone rather than the server's.
        var searchDate = DateTime.Now.ToString("yyyy-MM-dd");
        var url = $"?UploadDate={searchDate}&Item=";
        var response = await _client.GetAsync($"api/stock/value/items/v1{url}");
        return await response.Content.ReadFromJsonAsync<List<tblInventory>>();
    }

    public async Task<List<tblInventory>> StockValuationByDate(string date)
    {
        // This builds the same URL as the parameterless overload, but with the caller's date.
        // Passing today's yyyy-MM-dd string therefore gives an identical request.
        var url = $"?UploadDate={date}&Item=";
        var response = await _client.GetAsync($"api/stock/value/items/v1{url}");
        return await response.Content.ReadFromJsonAsync<List<tblInventory>>();
    }

    public async Task<List<tblInventory>> StockValuationByDate(int storeId)
    {
        var searchDate = DateTime.Now.ToString("yyyy-MM-dd");
        // This overload sends dateFrom and Location instead of UploadDate, so it asks the same
        // endpoint with a different set of query keys.
        var url = $"?dateFrom={searchDate}&Location={storeId}&Item=";
        var response = await _client.GetAsync($"api/stock/value/items/v1{url}");
        return await response.Content.ReadFromJsonAsync<List<tblInventory>>();
    }

    public async Task<List<tblExpenses>> GetExpenses(string date)
    {
        var url = $"?dateFrom={date}&dateTo={date}";
        var response = await _client.GetAsync($"api/expenses/getall/bydate/v1{url}");
        return await response.Content.ReadFromJsonAsync<List<tblExpenses>>();
    }

    public async Task<List<tblExpenses>> GetExpensesByLocation(string date, int locationId)
    {
        var url = $"?dateFrom={date}&dateTo={date}&locationId={locationId}";
        var response = await _client.GetAsync($"api/expenses/getall/location/v1{url}");
        return await response.Content.ReadFromJsonAsync<List<tblExpenses>>();
    }

    public async Task<List<PlViewModel>> CollectionPlViewModel(string dateFrom, string dateTo)
    {
        // This is the only method taking separate start and end dates. Both are passed unchanged
        // with no ordering check, so a dateFrom later than dateTo reaches the server as is.
        string url = $"?dateFrom={dateFrom}&dateTo={dateTo}";
        var response = await _client.GetAsync($"api/sales/report/pl/v1{url}");
        return await response.Content.ReadFromJsonAsync<List<PlViewModel>>();
    }

    public async Task<List<TblStoreItems>> GetStoreStock()
    {
        var response = await _client.GetAsync($"api/store/inventories/getall/v1");
        return await response.Content.ReadFromJsonAsync<List<TblStoreItems>>();
    }

    public async Task<List<TblStoreItems>> GetStoreStock(int storeId)
    {
        // The store id becomes a path segment. The parameterless overload calls getall with no id
        // segment.
        var response = await _client.GetAsync($"api/store/inventories/getall/{storeId}/v1");
        return await response.Content.ReadFromJsonAsync<List<TblStoreItems>>();
    }
}
