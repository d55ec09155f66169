using MimeTor.Models;
using System.Net.Http.Json;

namespace MimeTor.Services.Customers
{

    public class CustomersService : ICustomersService
    {
        private readonly HttpClient _client;

        public CustomersService(HttpClient client)
        {
            _client = client;

        }

        public async Task<IEnumerable<Customer>> GetCustomers()
        {
            var response = await _client.GetAsync("api/customer/all/v1");

            return await response.Content.ReadFromJsonAsync<IEnumerable<Customer>>();
        }

        public async Task<IEnumerable<Customer>> GetCustomers(string filter)
        {
            // ToLower uses the current culture. A null filter leaves an empty path segment. The
            // filter is escaped for the path.
            filter = filter?.ToLower();
            var response = await _client.GetAsync($"api/customer/byname/{Uri.EscapeDataString(filter ?? "")}/v1");

            return await response.Content.ReadFromJsonAsync<IEnumerable<Customer>>();
        }

    }

}
