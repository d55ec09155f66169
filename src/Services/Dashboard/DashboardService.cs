/*
 * Fetches dashboard figures from a web API through one injected HttpClient, with one GET per
 * method. Each method puts its date string into a relative path that ends in /v1, awaits the
 * response, then deserializes the JSON body into the matching model or list. Apart from the
 * client, the methods share no state, so they can be called in any order.
 */
using MimeTor.Models;
using System.Net.Http.Json;

namespace MimeTor.Services.Dashboard
{

    public class DashboardService : IDashboardService
        
    {
        /// <summary>
        /// The paths below are relative, so they resolve against this client's BaseAddress, which
        /// must be set before any call.
        /// </summary>
        private readonly HttpClient _client;

        public DashboardService(HttpClient client)
        {
            _client = client;
        }

        /// <summary>
        /// The date text is inserted into the path as given, so it must already be valid as a
        /// single path segment.
        /// </summary>
        public async Task<DashBoardSalesModel> GetSalesSummary(string date)
        {
            var response = await _client.GetAsync($"api/dashboard/sales/{date}/v1");

            // A JSON body of literal null yields null here rather than throwing.
            return await response.Content.ReadFromJsonAsync<DashBoardSalesModel>();
        }
        /// <summary>
        /// Shares the stock/purchase prefix with GetPurchasesummaryViewModel, which adds /summary
        /// and returns a list instead of a single model.
        /// </summary>
        public async Task<DashBoardSalesModel> GetPurchaseSummary(string salesdate)
        {
            var response = await _client.GetAsync($"api/dashboard/stock/purchase/{salesdate}/v1");

            return await response.Content.ReadFromJsonAsync<DashBoardSalesModel>();

        }

        public async Task<DashBoardSalesModel> GetCashSalesSummary(string salesdate)
        {
            var response = await _client.GetAsync($"api/dashboard/sales/cash/{salesdate}/v1");

            return await response.Content.ReadFromJsonAsync<DashBoardSalesModel>();
        }

        public async Task<DashBoardSalesModel> GetMpesaSalesSummary(string salesdate)
        {
            var response = await _client.GetAsync($"api/dashboard/sales/mpesa/{salesdate}/v1");

            return await response.Content.ReadFromJsonAsync<DashBoardSalesModel>();
        }

        public async Task<DashBoardSalesModel> GetCreditSalesSummary(string salesdate)
        {
            var response = await _client.GetAsync($"api/dashboard/sales/credit/{salesdate}/v1");

            return await response.Content.ReadFromJsonAsync<DashBoardSalesModel>();
        }

        /// <summary>
        /// Reads the cashin endpoint, which is separate from the credit endpoint used by
        /// GetCreditSalesSummary.
        /// </summary>
        public async Task<DashBoardSalesModel> GetPaidCreditSummary(string salesdate)
        {
            var response = await _client.GetAsync($"api/dashboard/sales/cashin/{salesdate}/v1");

            return await response.Content.ReadFromJsonAsync<DashBoardSalesModel>();
        }

        public async Task<List<MonthTotalVm>> GetAnnualSales(string salesdate)
        {
            var response = await _client.GetAsync($"api/dashboard/sales/annual/{salesdate}/v1");

            return await response.Content.ReadFromJsonAsync<List<MonthTotalVm>>();

        }
        /// <summary>
        /// Uses the same MonthTotalVm list type as GetAnnualSales but reads a different endpoint.
        /// </summary>
        public async Task<List<MonthTotalVm>> GetMonthsSales(string salesdate)
        {
            var response = await _client.GetAsync($"api/dashboard/sales/monthly/summary/{salesdate}/v1");

            return await response.Content.ReadFromJsonAsync<List<MonthTotalVm>>();

        }

        public async Task<List<WeeklySalesVm>> GetWeeklySales(string salesdate)
        {
            var response = await _client.GetAsync($"api/dashboard/sales/weekly/{salesdate}/v1");

            return await response.Content.ReadFromJsonAsync<List<WeeklySalesVm>>();

        }
       
        public async Task<List<DailySalesVm>> GetDailySales(string salesdate)
        {
            var response = await _client.GetAsync($"api/dashboard/sales/daily/{salesdate}/v1");

            return await response.Content.ReadFromJsonAsync<List<DailySalesVm>>();
        }

     
        /// <summary>
        /// Unlike the other calls, this one takes no date and queries api/stock/value, outside the
        /// dashboard path.
        /// </summary>
        public  async Task<tblInventory> GetStockValues()
        {
            var response = await _client.GetAsync($"api/stock/value/v1");

            return await response.Content.ReadFromJsonAsync<tblInventory>();
        }

        public async Task<List<PurchasesummaryViewModel>> GetPurchasesummaryViewModel(string salesdate)
        {
            var response = await _client.GetAsync($"api/dashboard/stock/purchase/summary/{salesdate}/v1");

            return await response.Content.ReadFromJsonAsync<List<PurchasesummaryViewModel>>();
        }
    }

}
