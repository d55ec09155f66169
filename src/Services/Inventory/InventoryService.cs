using MimeTor.Models;
using System.Net.Http.Json;

namespace MimeTor.Services.Inventory;

public class InventoryService : IInventoryService
{
    private readonly HttpClient _client;

    public InventoryService(HttpClient client)
    {
        _client = client;
    }

    /// <summary>
    /// Item1 tells whether the server took the save; Item2 is the body read as a JSON string, or
    /// empty when that string is null.
    /// </summary>
    public async Task<Tuple<bool, string>> SaveUpdateInventory(List<StockItem> items)
    {
        var response = await _client.PostAsJsonAsync("api/inventory/insert/v1", items);

        var message = await response.Content.ReadFromJsonAsync<string>();

        return new Tuple<bool, string>(response.IsSuccessStatusCode, message ?? "");
    }

    public async Task<Tuple<bool, string>> SaveUnits(List<Unit> units)
    {
        var response = await _client.PostAsJsonAsync("api/inventory/units/insert/v1", units);

        // Same contract as SaveUpdateInventory: the body must be a JSON string literal, not an
        // object.
        var message = await response.Content.ReadFromJsonAsync<string>();

        return new Tuple<bool, string>(response.IsSuccessStatusCode, message ?? "");
    }

    public async Task<IEnumerable<StockItem>> GetStockItems()
    {
        var response = await _client.GetAsync("api/inventory/getall/v1");
        var items = await response.Content.ReadFromJsonAsync<IEnumerable<StockItem>>();

        return items;
    }

    public async Task<IEnumerable<StockItem>> GetStockItems(string filter)
    {
        // Lowercased and escaped before it goes into the path; a null filter leaves that segment
        // empty.
        filter = filter?.ToLower();
        var response = await _client.GetAsync($"api/inventory/getall/{Uri.EscapeDataString(filter ?? "")}/v1");

        return await response.Content.ReadFromJsonAsync<IEnumerable<StockItem>>();
    }

    public async Task<IEnumerable<Unit>> GetUnits()
    {
        var response = await _client.GetAsync("api/inventory/units/getall/v1");
        return await response.Content.ReadFromJsonAsync<IEnumerable<Unit>>();
    }
}
