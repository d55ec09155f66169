/*
 * Builds the report screens' data for one chosen day: sales summaries, payments by date or user,
 * item sales and profit, expenses and purchases, plus a profit-and-loss view over a date range.
 * Each report has a command that calls a load method, which queries IReportsService or
 * IPurchaseService and replaces a bound collection with a new ObservableCollection. Queries read
 * shared state: SalesDate is the day for every single-day report, SelectedUser and
 * SelectedLocation filter some of them, and DateRequest bounds the profit-and-loss query. Every
 * report page is pushed with this same instance, so a date or selection chosen on one page carries
 * over to the others. Users, locations and stores are fetched once, when the view model is built.
 */
using MimeTor.Models;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using MimeTor.Services.Reports;
using MimeTor.Services.Purchase;
using MimeTor.Services.Helper;
using MimeTor.Views.Reports;
using CommunityToolkit.Maui;

namespace MimeTor.ViewModels;

public partial class ReportsViewModel : ReportBaseViewModel
{
    /// <summary>
    /// Report queries go to _reportsService, purchase queries to _purchaseService, and validation
    /// messages are shown as short toasts through _toastMessage.
    /// </summary>
    private readonly IReportsService _reportsService;
    private readonly IPurchaseService _purchaseService;
    private readonly IToastMessage _toastMessage;


    public ReportsViewModel(IReportsService reportsService, IPurchaseService purchaseService)
    {
        TodayDate = DateTime.Now;
        // The toast service comes from DependencyService rather than from the constructor
        // parameters.
        _toastMessage = DependencyService.Get<IToastMessage>();
        _reportsService = reportsService;
        _purchaseService = purchaseService;
        // SalesDate starts at the current local time, but every query formats it as yyyy-MM-dd, so
        // the time of day is never sent.
        SalesDate = DateTime.Now;
        // SelectedUser starts as an empty User, so the user check can read user_name before
        // anything is picked, and it stops the payment-by-user query until a name is set.
        SelectedUser = new User();
        SaleSummaries = new ObservableCollection<SaleSummary>();
        SalesPaymentDate = new ObservableCollection<Tblpaidvia>();
        SalesPaymentUser = new ObservableCollection<Tblpaidvia>();
        SalesItemViewAll = new ObservableCollection<SalesItemView>();
        SalesItemViewLocation = new ObservableCollection<SalesItemView>();
        InventoriesStockByDate = new ObservableCollection<tblInventory>();
        ReportsSalesByItemProfit = new ObservableCollection<ReportsSalesByItemProfit>();
        Purchasesummary = new ObservableCollection<PurchasesummaryViewModel>();
        PurchaseItem = new ObservableCollection<PurchaseItemViewModel>();
        Expenses = new ObservableCollection<tblExpenses>();
        // SelectedLocation starts empty for the same reason; the location checks read its location
        // name.
        SelectedLocation = new Locations();
        Stores = new ObservableCollection<Stores>();
        SelectedStore = new Stores();
        // PlViewModel starts with an empty ExpensesList, so the profit-and-loss page has a list to
        // bind before the first refresh.
        PlViewModel = new PlViewModel() { ExpensesList = new ObservableCollection<PlViewModel>() };
        // The profit-and-loss range starts as today to today.
        DateRequest = new DateRequestD() { DateFrom = DateTime.Now, DateTo = DateTime.Now };
        // LoadInitialData is async void, so the constructor returns before users, locations and
        // stores arrive, and nothing here awaits it. Each load shows its own failure.
        LoadInitialData();
    }
    /// <summary>
    /// On failure Stores is replaced with an empty collection, so a failed load leaves an empty
    /// list rather than an earlier one.
    /// </summary>
    private async Task LoadStores()
    {
        try
        {
            var objectCollection = await _reportsService.GetStores();

            Stores = new ObservableCollection<Stores>(objectCollection);
        }
        catch (Exception ex)
        {

            Console.WriteLine(ex);
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");
            Stores = new ObservableCollection<Stores>();
        }
    }
    /// <summary>
    /// Same pattern as LoadStores: on failure Locations becomes an empty collection.
    /// </summary>
    private async Task LoadLocationsList()
    {
        try
        {
            var objectCollection = await _reportsService.GetLocationsAsync();

            Locations = new ObservableCollection<Locations>(objectCollection);
        }
        catch (Exception ex)
        {

            Console.WriteLine(ex);
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");
            Locations = new ObservableCollection<Locations>();
        }
    }

    /// <summary>
    /// Unlike the store and location loads, a failure here leaves Users as it was, which at startup
    /// is the empty collection LoadInitialData sets.
    /// </summary>
    private async Task LoadUsersList()
    {
        try
        {
            var objectCollection = await _reportsService.GetUsersAsync();
            Users = new ObservableCollection<User>(objectCollection);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");
        }
    }

    /// <summary>
    /// The RelayCommand attribute generates a SalesSummaryCommand for bindings; the public Load
    /// method lets callers run the same query directly.
    /// </summary>
    [RelayCommand]
    public async Task SalesSummary()
    {
        await LoadSalesSummary();
    }

    /// <summary>
    /// A failed query leaves SaleSummaries unchanged; IsRefreshing is reset after the catch either
    /// way.
    /// </summary>
    public async Task LoadSalesSummary()
    {
        IsRefreshing = true;

        try
        {
            var objectCollection = await BuildSalesSummaries();
            SaleSummaries = new ObservableCollection<SaleSummary>(objectCollection);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");
        }
        IsRefreshing = false;
    }

    /// <summary>
    /// Rows for SalesDate are grouped by till, username and sales date and their amounts summed,
    /// giving one summary per till and user. For example, two rows with the same till, user and
    /// date and amounts 10 and 15 become one summary with amount 25. Username, till and location
    /// come from the group's first row, so if rows in one group carry different locations, only the
    /// first is kept.
    /// </summary>
    private async Task<List<SaleSummary>> BuildSalesSummaries()
    {
        List<SaleSummary> summary = new List<SaleSummary>();
        var salesCollection = await _reportsService.SalesSummaryByDate(SalesDate.ToString("yyyy-MM-dd"));

        // With no rows the empty list is returned and the grouping is skipped.
        if (!salesCollection.Any()) return summary;

        summary = salesCollection
            .GroupBy(d => new { d.till, d.username, d.sales_date })
            .Select(g => new SaleSummary()
            {
                username = g.Distinct().First().username,
                till = g.Distinct().First().till,
                amount = g.Sum(pc => pc.amount),
                location = g.Distinct().First().location
            })
            .ToList();

        return summary;
    }

    [RelayCommand]
    public async Task SalesPaymentByDate()
    {
        await LoadSalesPaymentByDate();
    }

    public async Task LoadSalesPaymentByDate()
    {
        // This report has its own busy flag, so it can refresh while another report is loading.
        IsSalesPaymentDateRefreshing = true;

        try
        {
            var objectCollection = await _reportsService.SalesPaymentByDate(SalesDate.ToString("yyyy-MM-dd"));
            SalesPaymentDate = new ObservableCollection<Tblpaidvia>(objectCollection);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");
        }

        IsSalesPaymentDateRefreshing = false;
    }


    [RelayCommand]
    public async Task SalesPaymentByUser()
    {
        await LoadSalesPaymentByUser();
    }

    public async Task LoadSalesPaymentByUser()
    {
        // The check runs before the busy flag is set, so a missing user only shows a toast and
        // leaves the flag and SalesPaymentUser untouched.
        if (string.IsNullOrWhiteSpace(SelectedUser.user_name))
        {
            _toastMessage.ShortToast("User name must be selected");
            return;
        }

        IsSalesPaymentUserRefreshing = true;

        try
        {
            // The query is filtered by the user's name string, not by an id.
            var objectCollection = await _reportsService
                .SalesPaymentByUser(
                SalesDate.ToString("yyyy-MM-dd"),
                SelectedUser.user_name
                );

            SalesPaymentUser = new ObservableCollection<Tblpaidvia>(objectCollection);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");
        }

        IsSalesPaymentUserRefreshing = false;
    }

    [RelayCommand]
    public async Task SalesByItemsAll()
    {
        await LoadSalesByItemsAll();
    }

    public async Task LoadSalesByItemsAll()
    {
        IsSalesByItemsAllRefreshing = true;

        try
        {
            var objectCollection = await _reportsService
                .SalesItemViewAllByDate(
                SalesDate.ToString("yyyy-MM-dd")
                );

            SalesItemViewAll = new ObservableCollection<SalesItemView>(objectCollection);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");
        }

        IsSalesByItemsAllRefreshing = false;
    }

    [RelayCommand]
    public async Task SalesByItemsLocation()
    {
        await LoadSalesByItemsLocation();
    }

    public async Task LoadSalesByItemsLocation()
    {
        // Validation looks at the location's name, but the query sends id_location.
        if (string.IsNullOrWhiteSpace(SelectedLocation.location))
        {
            _toastMessage.ShortToast("Location must be selected.");
            return;
        }

        IsSalesByItemsLocationRefreshing = true;

        try
        {
            var objectCollection = await _reportsService
                .SalesItemViewLocationByDate(
                SalesDate.ToString("yyyy-MM-dd"),
                SelectedLocation.id_location
                );

            SalesItemViewLocation = new ObservableCollection<SalesItemView>(objectCollection);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");
        }

        IsSalesByItemsLocationRefreshing = false;
    }

    [RelayCommand]
    public async Task OpenSalesSummaryPage()
    {
        // Each report page gets this instance rather than a new one, so all pages share SalesDate,
        // the selections and the loaded collections.
        await Shell.Current.Navigation.PushAsync(new SalesSummaryPage(this));
    }

    [RelayCommand]
    public async Task OpenPaymentByDatePage()
    {
        await Shell.Current.Navigation.PushAsync(new PaymentByDatePage(this));
    }

    [RelayCommand]
    public async Task OpenPaymentByUserPage()
    {
        await Shell.Current.Navigation.PushAsync(new PaymentByUserPage(this));
    }

    [RelayCommand]
    public async Task OpenSalesByItemsAllPage()
    {
        await Shell.Current.Navigation.PushAsync(new SalesByItemsPage(this));
    }

    [RelayCommand]
    public async Task OpenSalesByItemsLocationPage()
    {
        await Shell.Current.Navigation.PushAsync(new SalesByItemsLocationsPage(this));
    }

    [RelayCommand]
    public async Task SalesByItemsProfitAll()
    {
        await SalesByItemsProfitAllMethod();
    }

    /// <summary>
    /// The all-locations and per-location profit reports both fill ReportsSalesByItemProfit and
    /// share IsRefreshing, so each page shows whichever profit query ran last.
    /// </summary>
    private async Task SalesByItemsProfitAllMethod()
    {
        IsRefreshing = true;

        try
        {
            var objectCollection = await _reportsService
                .GetItemsProfit(
                SalesDate.ToString("yyyy-MM-dd")
                );

            ReportsSalesByItemProfit = new ObservableCollection<ReportsSalesByItemProfit>(objectCollection);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");
        }

        IsRefreshing = false;
    }

    [RelayCommand]
    public async Task OpenSalesByItemsProfitPage()
    {
        await Shell.Current.Navigation.PushAsync(new SalesByItemsProfitPage(this));
    }

    [RelayCommand]
    public async Task SalesByItemsProfitByLocation()
    {
        await SalesByItemsProfitByLocationMethod();
    }

    private async Task SalesByItemsProfitByLocationMethod()
    {
        if (string.IsNullOrWhiteSpace(SelectedLocation.location))
        {
            _toastMessage.ShortToast("Location must be selected.");
            return;
        }

        IsRefreshing = true;

        try
        {
            // The overload with a location id limits the profit rows to that location.
            var objectCollection = await _reportsService
                .GetItemsProfit(
                SalesDate.ToString("yyyy-MM-dd"),
                SelectedLocation.id_location
                );

            ReportsSalesByItemProfit = new ObservableCollection<ReportsSalesByItemProfit>(objectCollection);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");
        }

        IsRefreshing = false;
    }

    [RelayCommand]
    public async Task OpenSalesByItemsProfitLocationPage()
    {
        await Shell.Current.Navigation.PushAsync(new SalesByItemsProfitLocationPage(this));
    }

    [RelayCommand]
    public async Task ExpensesListAll()
    {
        await ExpensesListAllMethod();
    }

    /// <summary>
    /// Expenses is shared by the all-locations and per-location expense reports, so the last query
    /// run replaces the list for both pages.
    /// </summary>
    private async Task ExpensesListAllMethod()
    {
        IsRefreshing = true;

        try
        {
            var objectCollection = await _reportsService
                .GetExpenses(
                SalesDate.ToString("yyyy-MM-dd")
                );

            Expenses = new ObservableCollection<tblExpenses>(objectCollection);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");
        }

        IsRefreshing = false;
    }

    [RelayCommand]
    public async Task OpenAllExpensesPage()
    {
        await Shell.Current.Navigation.PushAsync(new ExpensesPage(this));
    }

    [RelayCommand]
    public async Task ExpensesListLocation()
    {
        await ExpensesListLocationMethod();
    }

    private async Task ExpensesListLocationMethod()
    {
        if (string.IsNullOrWhiteSpace(SelectedLocation.location))
        {
            _toastMessage.ShortToast("Location must be selected.");
            return;
        }

        IsRefreshing = true;

        try
        {
            // The per-location query filters on id_location, after the name check above.
            var objectCollection = await _reportsService
                .GetExpensesByLocation(
                SalesDate.ToString("yyyy-MM-dd"),
                SelectedLocation.id_location
                );

            Expenses = new ObservableCollection<tblExpenses>(objectCollection);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");
        }

        IsRefreshing = false;
    }

    [RelayCommand]
    public async Task OpenAllExpensesLocationPage()
    {
        await Shell.Current.Navigation.PushAsync(new ExpensesPageLocation(this));
    }

    [RelayCommand]
    public async Task PlRefresh()
    {
        await PlRefreshMethod();
    }

    /// <summary>
    /// Picks scalar figures from the rows for the DateRequest range by matching the chartofaccount
    /// or TYPE text, then computes Gross as sales plus services income minus cost of goods sold.
    /// For example, sales 1000, services 200 and cost of goods 600 give a Gross of 600. A figure
    /// whose row is absent keeps the value a new PlViewModel starts with, except servicessales,
    /// which is set to 0 explicitly.
    /// </summary>
    private async Task PlRefreshMethod()
    {
        try
        {
            if (string.IsNullOrWhiteSpace(DateRequest?.DateFrom.ToString("yyyy-MM-dd")))
            {
                _toastMessage.ShortToast("Date from must be selected.");
                return;
            }

            if (string.IsNullOrWhiteSpace(DateRequest?.DateTo.ToString("yyyy-MM-dd")))
            {
                _toastMessage.ShortToast("Date to must be selected.");
                return;
            }

            IsRefreshing = true;

            PlViewModel plobj = new PlViewModel();

            // Taking Date drops the time of day before both ends are sent as yyyy-MM-dd strings.
            var datefrom = DateRequest?.DateFrom.Date;
            var dateTo = DateRequest?.DateTo.Date;


            var objectCollection = await _reportsService
                .CollectionPlViewModel(datefrom?.ToString("yyyy-MM-dd"),
                dateTo?.ToString("yyyy-MM-dd"));


            // Only the first row for each account name is used; further rows with the same name
            // are ignored.
            var invSales = objectCollection.FirstOrDefault(x => x.chartofaccount != null && x.chartofaccount == "INVENTORY SALES");
            if (invSales != null)
            {
                plobj.sales = invSales.sales;
            }

            var serviceSales = objectCollection.FirstOrDefault(x => x.chartofaccount != null && x.chartofaccount == "SERVICES INCOME");
            if (serviceSales == null)
            {
                plobj.servicessales = 0;
            }

            if (serviceSales != null)
            {
                plobj.servicessales = serviceSales.servicessales;

            }

            if (invSales != null)
            {
                plobj.sales = invSales.sales;
            }

            var cofg = objectCollection.FirstOrDefault(x => x.chartofaccount == "COST OF GOODS SOLD");
            if (cofg != null)
            {
                plobj.cofg = cofg.cofg;
            }

            // The expenses figure comes from the first row typed EXPENSES, while every such row
            // goes into ExpensesList below.
            var expenses = objectCollection.FirstOrDefault(x => x.TYPE == "EXPENSES");
            if (expenses != null)
            {
                plobj.expenses = expenses.expenses;
            }

            // Gross is computed from whatever the matches above set, so a missing account row
            // contributes its initial value.
            plobj.Gross = plobj.sales + plobj.servicessales - plobj.cofg;

            // The difference comes from the first row of the whole result, whatever its account or
            // type.
            var diffInd = objectCollection.FirstOrDefault();

            if (diffInd != null)
            {
                plobj.difference = diffInd.difference;
            }

            // The expense rows are kept as full PlViewModel objects so the page can list them
            // individually.
            plobj.ExpensesList = new ObservableCollection<PlViewModel>(objectCollection.Where(x => x.TYPE == "EXPENSES").ToList());

            // This is reached only when no exception was thrown. The catch blocks reset
            // IsRefreshing themselves.
            IsRefreshing = false;

            // The bound PlViewModel is replaced whole and only after every step succeeded, so a
            // failed refresh keeps the previous result on screen.
            PlViewModel = plobj;
        }
        catch (NullReferenceException ex)
        {
            Console.WriteLine(ex);
            IsRefreshing = false;
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");

        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            IsRefreshing = false;
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");

        }

    }


    [RelayCommand]
    public async Task OpenPlPage()
    {
        await Shell.Current.Navigation.PushAsync(new ProfitLossPage(this));
    }

    [RelayCommand]
    public async Task OpenPurchasedItemsPage()
    {
        await Shell.Current.Navigation.PushAsync(new PurchasedItemsPage(this));
    }

    [RelayCommand]
    public async Task OpenPurchaseSummaryPage()
    {
        await Shell.Current.Navigation.PushAsync(new PurchasesPage(this));
    }

    [RelayCommand]
    public async Task PurchasesSummary()
    {
        await LoadPurchasesSummary();
    }

    public async Task LoadPurchasesSummary()
    {

        // Purchase reports use their own busy flags and query IPurchaseService for SalesDate.
        IsPurchaseSummaryRefreshing = true;
        try
        {
            var objectCollection = await _purchaseService.GetPurchasesummaryViewModel(SalesDate.ToString("yyyy-MM-dd"));
            Purchasesummary = new ObservableCollection<PurchasesummaryViewModel>(objectCollection);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");
        }

        IsPurchaseSummaryRefreshing = false;
    }

    [RelayCommand]
    public async Task PurchasesItems()
    {
        await LoadPurchasesItems();
    }

    public async Task LoadPurchasesItems()
    {

        // As with the purchase summary, a failure leaves PurchaseItem unchanged and the flag is
        // cleared afterwards.
        IsPurchasedItemsRefreshing = true;

        try
        {
            var objectCollection = await _purchaseService.GetPurchaseitemViewModel(SalesDate.ToString("yyyy-MM-dd"));

            PurchaseItem = new ObservableCollection<PurchaseItemViewModel>(objectCollection);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            await Shell.Current.DisplayAlert("error", ex.Message, "Ok");
        }

        IsPurchasedItemsRefreshing = false;
    }

    /// <summary>
    /// Users and Locations get empty collections before the first await, so bound pickers have a
    /// list while the loads run; Stores already got one in the constructor.
    /// </summary>
    private async void LoadInitialData()
    {
        Users = new ObservableCollection<User>();
        Locations = new ObservableCollection<Locations>();

        // The loads run one after another: users, then locations, then stores. Each catches its
        // own failure, so a failed list does not stop the next.
        await LoadUsersList();
        await LoadLocationsList();
        await LoadStores();
    }

}
