using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MimeTor.Models;
using MimeTor.Services.Dashboard;
using MimeTor.ViewModels.DashboardsViewModels;

namespace MimeTor.ViewModels;

public partial class DashboardViewModel : DashboardBaseViewModel
{
    private readonly IDashboardService _dashboardService;
    public DashboardViewModel(IDashboardService dashboardService)
    {
        _dashboardService = dashboardService;
        SalesDate = DateTime.Now;
        Task.Run(async () => await LoadAction().ConfigureAwait(false));
        TodayPurchases = "Today's Purchases";
        TodaySales = "Today's Sales";
    }

    private async Task LoadAction()
    {
        await RefreshTotalsAsync();
        await RefreshCharts();
    }

    private async Task RefreshCharts()
    {
        IsRefreshingChart = true;
        try
        {
            await GetAnnualSales();
            await GetMonthsSales();
            await GetWeeklySales();
            await GetDailySales();
            IsRefreshingChart = false;
        }
        catch (Exception exception)
        {
            Console.WriteLine(exception);
            MainThread.BeginInvokeOnMainThread(() => Shell.Current.DisplayAlert("error", exception.Message, "Ok"));
            IsRefreshingChart = false;
        }
    }

    private async Task RefreshTotalsAsync()
    {
        IsRefreshing = true;
        try
        {
            await GetCashSales();
            await GetMpesaSales();
            await GetCreditSales();
            await GetPaidInSales();
            await GetTotalSales();
            await GetPurchasesSales();
            await GetStockValues();
            await GetPurchaseSummary();
            IsRefreshing = false;
        }
        catch (Exception exception)
        {
            IsRefreshing = false;
            Console.WriteLine(exception);
            MainThread.BeginInvokeOnMainThread(() => Shell.Current.DisplayAlert("error", exception.Message, "Ok"));
        }
    }

    /*
     *
     *  Get Total Stock Values
     *
     */

    private async Task GetStockValues()
    {
        InventoryStock = await _dashboardService.GetStockValues();
    }

    /*
     * 
     * Refresh Command
     * 
     */

    [RelayCommand]
    public async Task Refresh()
    {
        await LoadAction().ConfigureAwait(false);
    }

    /*
     * 
     * Filter With Date
     * 
     */

    [RelayCommand]
    public async Task FilterWithDate()
    {
        if (SalesDate.Date != DateTime.Now.Date)
        {
            var day = $"{SalesDate:MMM/dd}";
            TodayPurchases = day + "'s Purchases";
            TodaySales = day + "'s Sales";
        }
        else
        {
            TodayPurchases = "Today's Purchases";
            TodaySales = "Today's Sales";
        }

        await LoadAction().ConfigureAwait(false);
    }

    /*
     *  Get Purchases Summary
     */

    private async Task GetPurchasesSales()
    {
        DashBoardSalesModel dayTotal = await _dashboardService.GetPurchaseSummary(SalesDate.ToString("yyyy-MM-dd"));
        DashBoardPurchasesModel = dayTotal;
    }

    //GetSalesSummary
    private async Task GetTotalSales()
    {
        DashBoardSalesModel dayTotal = await _dashboardService.GetSalesSummary(SalesDate.ToString("yyyy-MM-dd"));
        DashBoardSalesModel = dayTotal;
    }

    private async Task GetCashSales()
    {
        DashBoardSalesModel dayTotal = await _dashboardService.GetCashSalesSummary(SalesDate.ToString("yyyy-MM-dd"));
        DashBoardCashSalesModel = dayTotal;
    }

    private async Task GetMpesaSales()
    {
        DashBoardSalesModel dayTotal = await _dashboardService.GetMpesaSalesSummary(SalesDate.ToString("yyyy-MM-dd"));
        DashBoardMpesaModel = dayTotal;
    }

    private async Task GetCreditSales()
    {
        DashBoardSalesModel dayTotal = await _dashboardService.GetCreditSalesSummary(SalesDate.ToString("yyyy-MM-dd"));
        DashBoardCreditModel = dayTotal;
    }

    private async Task GetPaidInSales()
    {
        DashBoardSalesModel dayTotal = await _dashboardService.GetPaidCreditSummary(SalesDate.ToString("yyyy-MM-dd"));
        DashBoardCreditPaidModel = dayTotal;
    }

    /*
     * Get Data
     */

    private async Task GetAnnualSales()
    {
        List<MonthTotalVm> dayTotal = await _dashboardService.GetAnnualSales(SalesDate.ToString("yyyy-MM-dd"));
        AnnualMonthTotalVms = dayTotal;
    }

    private async Task GetMonthsSales()
    {
        List<MonthTotalVm> dayTotal = await _dashboardService.GetMonthsSales(SalesDate.ToString("yyyy-MM-dd"));
        MonthlyTotalVms = dayTotal;
    }

    private async Task GetWeeklySales()
    {
        List<WeeklySalesVm> dayTotal = await _dashboardService.GetWeeklySales(SalesDate.ToString("yyyy-MM-dd"));
        WeeklyTotalVms = dayTotal;
    }

    private async Task GetDailySales()
    {
        List<DailySalesVm> dayTotal = await _dashboardService.GetDailySales(SalesDate.ToString("yyyy-MM-dd"));
        DailyTotalVms = dayTotal;
    }

    private async Task GetPurchaseSummary()
    {
        List<PurchasesummaryViewModel> purchases = await _dashboardService.GetPurchasesummaryViewModel(SalesDate.ToString("yyyy-MM-dd"));
        Purchasesummary = purchases;
    }

}
