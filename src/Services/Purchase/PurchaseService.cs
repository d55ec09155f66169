/*
 * Fetches one day's purchase summaries and purchase item lines from the dashboard endpoints of a
 * web API, using the injected HttpClient. Both methods send a single GET, deserialize the JSON
 * body, and share the same date fallback.
 */
using MimeTor.Models;
using System.Net.Http.Json;

namespace MimeTor.Services.Purchase;

public class PurchaseService : IPurchaseService
{
    private readonly HttpClient _client;

    public PurchaseService(HttpClient client)
    {
        _client = client;
    }

    public async Task<IEnumerable<PurchasesummaryViewModel>> GetPurchasesummaryViewModel(string date)
    {
        // A null or blank date becomes today's local date in yyyy-MM-dd form, so the URL always
        // carries a date segment.
        date = string.IsNullOrWhiteSpace(date) ? DateTime.Now.ToString("yyyy-MM-dd") : date;
        var response = await _client.GetAsync($"api/dashboard/stock/purchase/summary/{date}/v1");

        return await response.Content.ReadFromJsonAsync<IEnumerable<PurchasesummaryViewModel>>();
    }

    public async Task<IEnumerable<PurchaseItemViewModel>> GetPurchaseitemViewModel(string date)
    {
        date = string.IsNullOrWhiteSpace(date) ? DateTime.Now.ToString("yyyy-MM-dd") : date;
        var response = await _client.GetAsync($"api/dashboard/stock/purchase/items/{date}/v1");

        return await response.Content.ReadFromJsonAsync<IEnumerable<PurchaseItemViewModel>>();
    }
}
