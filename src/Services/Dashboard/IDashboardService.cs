/*
 * Dashboard data source. Most methods take a date string and return either summary totals (sales,
 * purchases, cash, Mpesa, credit, paid credit) or lists of monthly, weekly or daily totals and
 * purchase summaries. GetStockValues takes no date and returns inventory values.
 */
using MimeTor.Models;

namespace MimeTor.Services.Dashboard;
public interface IDashboardService
{
    Task<DashBoardSalesModel> GetSalesSummary(string date);
    Task<DashBoardSalesModel> GetPurchaseSummary(string date);

    Task<DashBoardSalesModel> GetCashSalesSummary(string date);

    Task<DashBoardSalesModel> GetMpesaSalesSummary(string date);

    Task<List<MonthTotalVm>> GetAnnualSales(string date);

    Task<List<MonthTotalVm>> GetMonthsSales(string date);

    Task<List<WeeklySalesVm>> GetWeeklySales(string date);

    Task<List<DailySalesVm>> GetDailySales(string date);


    Task<tblInventory> GetStockValues();

    Task<DashBoardSalesModel> GetCreditSalesSummary(string salesdate);

    Task<DashBoardSalesModel> GetPaidCreditSummary(string salesdate);

    Task<List<PurchasesummaryViewModel>> GetPurchasesummaryViewModel(string salesdate);
}
