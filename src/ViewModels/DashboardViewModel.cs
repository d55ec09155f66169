/*
 * Loads dashboard totals and chart series from the injected dashboard service for the day held in
 * SalesDate. The constructor and both commands all go through LoadAction, which awaits the totals
 * group and then the chart group, each call finishing before the next starts. Every date-based
 * request sends SalesDate formatted as yyyy-MM-dd, so a changed SalesDate is picked up on the next
 * load. Each group catches its own errors: it writes them to the console, shows an alert on the
 * main thread, and clears that group's busy flag.
 */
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
        // SalesDate must be set before the load starts because every query reads it.
        SalesDate = DateTime.Now;
        // The load runs on a thread-pool task and is not awaited, so the constructor returns at
        // once; both refresh groups catch their own exceptions.
        Task.Run(async () => await LoadAction().ConfigureAwait(false));
        TodayPurchases = "Today's Purchases";
        TodaySales = "Today's Sales";
    }

    private async Task LoadAction()
    {
        // Totals are loaded before charts, and an error in the totals does not stop the charts
        // from loading afterwards.
        await RefreshTotalsAsync();
        await RefreshCharts();
    }

    private async Task RefreshCharts()
    {
        IsRefreshingChart = true;
        try
        {
            // The series are fetched one after another; if one throws, the ones after it are
            // skipped and keep their earlier values.
            await GetAnnualSales();
            await GetMonthsSales();
            await GetWeeklySales();
            await GetDailySales();
            IsRefreshingChart = false;
        }
        catch (Exception exception)
        {
            Console.WriteLine(exception);
            // The alert is marshalled to the main thread because this code can run on a
            // thread-pool thread after Task.Run or ConfigureAwait(false).
            MainThread.BeginInvokeOnMainThread(() => Shell.Current.DisplayAlert("error", exception.Message, "Ok"));
            IsRefreshingChart = false;
        }
    }

    private async Task RefreshTotalsAsync()
    {
        IsRefreshing = true;
        try
        {
            // A failure part-way leaves the later totals unchanged from the previous load.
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
        // Only the date parts are compared, so a different time on the current day still counts as
        // today.
        if (SalesDate.Date != DateTime.Now.Date)
        {
            // MMM gives the abbreviated month name and dd a two-digit day; the slash is replaced
            // by the current culture's date separator.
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
        // This fetches DashBoardPurchasesModel, while GetPurchaseSummary fills Purchasesummary
        // through a different service call.
        DashBoardPurchasesModel = await _dashboardService.GetPurchaseSummary(SalesDate.ToString("yyyy-MM-dd"));
    }

    //GetSalesSummary
    private async Task GetTotalSales()
    {
        DashBoardSalesModel = await _dashboardService.GetSalesSummary(SalesDate.ToString("yyyy-MM-dd"));
    }

    private async Task GetCashSales()
    {
        DashBoardCashSalesModel = await _dashboardService.GetCashSalesSummary(SalesDate.ToString("yyyy-MM-dd"));
    }

    private async Task GetMpesaSales()
    {
        DashBoardMpesaModel = await _dashboardService.GetMpesaSalesSummary(SalesDate.ToString("yyyy-MM-dd"));
    }

    private async Task GetCreditSales()
    {
        DashBoardCreditModel = await _dashboardService.GetCreditSalesSummary(SalesDate.ToString("yyyy-MM-dd"));
    }

    private async Task GetPaidInSales()
    {
        DashBoardCreditPaidModel = await _dashboardService.GetPaidCreditSummary(SalesDate.ToString("yyyy-MM-dd"));
    }

    /*
     * Get Data
     */

    private async Task GetAnnualSales()
    {
        // All four chart series send the same date string; the service decides what range each one
        // covers.
        AnnualMonthTotalVms = await _dashboardService.GetAnnualSales(SalesDate.ToString("yyyy-MM-dd"));
    }

    private async Task GetMonthsSales()
    {
        MonthlyTotalVms = await _dashboardService.GetMonthsSales(SalesDate.ToString("yyyy-MM-dd"));
    }

    private async Task GetWeeklySales()
    {
        WeeklyTotalVms = await _dashboardService.GetWeeklySales(SalesDate.ToString("yyyy-MM-dd"));
    }

    private async Task GetDailySales()
    {
        DailyTotalVms = await _dashboardService.GetDailySales(SalesDate.ToString("yyyy-MM-dd"));
    }

    private async Task GetPurchaseSummary()
    {
        Purchasesummary = await _dashboardService.GetPurchasesummaryViewModel(SalesDate.ToString("yyyy-MM-dd"));
    }

}
