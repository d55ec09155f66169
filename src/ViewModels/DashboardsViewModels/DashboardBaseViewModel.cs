/*
 * Holds the bindable state of a dashboard screen: purchase summaries, monthly, annual, weekly and
 * daily totals, per-type sales models, stock, refresh flags and a status message. Because the
 * class derives from ObservableObject, each [ObservableProperty] field gets a generated public
 * property that raises change notifications, and views bind to those properties rather than to the
 * fields.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using MimeTor.Models;

namespace MimeTor.ViewModels.DashboardsViewModels;

public partial class DashboardBaseViewModel :ObservableObject
{
    [ObservableProperty]
    List<PurchasesummaryViewModel>? _purchasesummary;
    
    [ObservableProperty]
    List<MonthTotalVm>? _monthlyTotalVms;

    [ObservableProperty]
    List<MonthTotalVm>? _annualMonthTotalVms;

    [ObservableProperty]
    List<WeeklySalesVm>? _weeklyTotalVms;
    
    [ObservableProperty]
    List<DailySalesVm>? _dailyTotalVms;

    [ObservableProperty]
    public TblAppProfile? _appProfile;
    
    [ObservableProperty]
    DashBoardSalesModel? _dashBoardCashSalesModel;
    
    [ObservableProperty]
    DashBoardSalesModel? _dashBoardMpesaModel;
    
    [ObservableProperty]
    DashBoardSalesModel? _dashBoardPurchasesModel;
    
    [ObservableProperty]
    DashBoardSalesModel? _dashBoardSalesModel;

    [ObservableProperty]
    DashBoardSalesModel? _dashBoardCreditModel;
    
    [ObservableProperty]
    DashBoardSalesModel? _dashBoardCreditPaidModel;
    
    
    /// <summary>
    /// Three independent flags let the grid, the chart and the page each show their own refresh
    /// state.
    /// </summary>
    [ObservableProperty]
    private bool _isRefreshingGrid = false;

    [ObservableProperty]
    private bool _isRefreshing = false;

    [ObservableProperty]
    private bool _isRefreshingChart = false;

    [ObservableProperty]
    private string? _message;

    [ObservableProperty]
    private DateTime _salesDate;

    [ObservableProperty]
    private tblInventory? _inventoryStock;

    [ObservableProperty]
    string _todaySales;
    
    [ObservableProperty]
    string _todayPurchases;

    /// <summary>
    /// The setter is protected, so only this class and its subclasses can assign the command.
    /// </summary>
    public ICommand GoBackCommand { get; protected set; }
}
