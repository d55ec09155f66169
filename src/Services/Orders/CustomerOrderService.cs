/*
 * Sends customer orders to a web API and reads them back through the injected HttpClient. Each
 * method issues one request and deserializes the JSON body. The client is the only shared state,
 * and the calls can run in any order.
 */
using MimeTor.Services.Helper;
using System.Web;
using MimeTor.Models;
using System.Net.Http.Json;

namespace MimeTor.Services.Orders;

public class CustomerOrderService : ICustomerOrderService
{
    private readonly HttpClient _client;

    public CustomerOrderService(HttpClient client)
    {
        _client = client;
    }

    public async Task<ApiResponse> SaveOrder(TblOrderSalesSummary orderSalesSummary)
    {
        var response = await _client.PostAsJsonAsync("api/customer/order/insert/v1", orderSalesSummary);
        return await response.Content.ReadFromJsonAsync<ApiResponse>();
    }

    public async Task<IEnumerable<TblOrderSalesSummary>> GetOrdersByDate(string date)
    {
        // A null, empty or whitespace date falls back to today's local date as a four-digit year,
        // two-digit month and two-digit day. The path segment is therefore never blank.
        date = string.IsNullOrWhiteSpace(date) ? DateTime.Now.ToString("yyyy-MM-dd") : date;

        var response = await _client.GetAsync($"api/customer/order/bydate/{date}/v1");

        return await response.Content.ReadFromJsonAsync<IEnumerable<TblOrderSalesSummary>>();
    }

    public async Task<TblOrderSalesSummary> GetOrderDetails(string orderNo)
    {
        // UrlEncode escapes the order number so a '/' or '?' inside it cannot split or end the
        // path segment. It turns spaces into '+'.
        orderNo = HttpUtility.UrlEncode(orderNo);
        var response = await _client.GetAsync($"api/customer/order/details/{orderNo}/v1");

        return await response.Content.ReadFromJsonAsync<TblOrderSalesSummary>();
    }
}
