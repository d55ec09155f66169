/*
 * Drives the reports screens of a started app the way a user would, and checks the rows, sums,
 * toasts and alerts they show. Open walks from the start screen through the dashboard to the
 * report menu and into one report. It returns that page together with the ReportsViewModel the
 * menu is bound to. Rows reads the grid's labels back as text, and Shows polls it until it
 * matches. Tests that stop the server check that a failed load raises an alert starting "error: "
 * and clears IsRefreshing.
 */
using MimeTor.ViewModels;
using MimeTor.Views;
using MimeTor.Views.Reports;
using PhoneHost;
using Telerik.Maui.Controls;
using Telerik.Maui.Controls.Compatibility.DataGrid;

namespace MimeTor.Tests;

/// <summary>
/// Each report opens in a freshly started app: the report pages share one view model, and a page
/// left behind still reloads its list whenever another page changes the shared date.
/// </summary>
public class ReportsTests : AppTest
{
    /// <summary>
    /// Each call starts the app anew with "OW1" and "PosSales", so one test can open several
    /// reports in turn. The view model is returned so callers can pick from its lists or wait on
    /// IsRefreshing.
    /// </summary>
    private async Task<(Page, ReportsViewModel)> Open(string report)
    {
        StartWith("OW1", "PosSales");
        Find<Button>(Phone.CurrentPage(), b => b.Text == "LET'S START").SendClicked();
        await Until(() => Phone.CurrentPage() is DashboardPage);
        await Phone.Shell.GoToAsync("//ReportDashBoardPage");
        var menu = Phone.CurrentPage();
        var reports = (ReportsViewModel)menu.BindingContext;
        // The report is tapped only once the menu's stores have arrived.
        await Until(() => reports.Stores.Count > 0);
        Find<Button>(menu, b => b.Text == report).SendClicked();
        // Navigation is awaited by watching the current page change away from the menu.
        await Until(() => Phone.CurrentPage() != menu);
        var page = Phone.CurrentPage();
        // Like a finger, waits for the spinner of the page's first load to stop.
        await Until(() => !Views<RadBusyIndicator>(page)[0].IsBusy);
        return (page, reports);
    }

    /// <summary>
    /// Matches come in visual-tree order, so callers index [0] for the first grid or busy indicator
    /// on the page.
    /// </summary>
    private static List<T> Views<T>(Element root) => root.GetVisualTreeDescendants().OfType<T>().ToList();

    /// <summary>The grid's rows under its header as the screen shows them (filled cells only), the footer's sums last.</summary>
    private static string[] Rows(Page page) => Views<Grid>(Views<RadDataGrid>(page)[0]).Skip(1)
        .Select(row => string.Join(" | ", row.Children.OfType<Label>().Select(l => l.Text).Where(t => !string.IsNullOrEmpty(t))))
        .ToArray();

    /// <summary>
    /// Polls up to 200 times at 50 ms, about ten seconds, before asserting. A mismatch then fails
    /// with the expected and actual rows side by side.
    /// </summary>
    private static async Task Shows(Page page, params string[] rows)
    {
        for (var i = 0; i < 200 && !Rows(page).SequenceEqual(rows); i++)
            await Task.Delay(50);
        Assert.Equal(rows, Rows(page));
    }

    private async Task<Page> Picked(string report, int day, params string[] rows)
    {
        var (page, _) = await Open(report);
        // Days are in March 2024; the test then waits for the rows the new date brings.
        Find<DatePicker>(page).Date = new DateTime(2024, 3, day);
        await Shows(page, rows);
        return page;
    }

    [Fact]
    public Task EachReportShowsThePickedDaysRowsAndSums() => Phone.Run(async () =>
    {
        // X2 and X4 share till and user, so they make one row.
        await Picked("Sales Summary", 5, "TILL1 | ann | Town | 300", "TILL2 | ben | Market | 300", "600");
        // The footer sums the columns: cash 0 + 100 + 150 = 250, credit 200, and the whole 150 +
        // 300 + 150 = 600.
        await Picked("Payments By Date", 5, "ann | 150 | 0 | 150 | 0 | 0", "ben | 300 | 100 | 0 | 0 | 200", "ann | 150 | 150 | 0 | 0 | 0",
            "Total : 600 | Cash : 250 | Mpesa : 150 | Card: 0 | Credit : 200");
        // Salt's 15 at 30 gives 450, and 150 + 450 = 600.
        await Picked("Sales By Item", 5, "Sugar | 1 | 150 | 150", "Salt | 15 | 30 | 450", "Total : 600");
        // Profit per row is sales less cost, for example 450 - 300 = 150. The footer sums cost
        // 400, sales 600 and profit 200.
        await Picked("Item Profit", 5, "Sugar | 1 | 100 | 150 | 50", "Salt | 15 | 300 | 450 | 150", "Total : 400 | Total : 600 | Total : 200");
        // Purchases are picked on the 4th, the day the purchase rows fall on.
        await Picked("Purchase Summary", 4, "P0 | Salters | ben | 400", "400");
        await Picked("Purchased Items", 4, "Salt | 20 | 20 | 400", "Total : 400");

        // The refresh arrow reloads the day from the server.
        var expenses = await Picked("Expenses", 5, "POWER | 400", "WATER | 50", "Total : 450");
        // The TEA expense is added to Data after the page has loaded, so only a reload can show
        // it; the total grows 450 + 20 = 470.
        Data.Expenses.Add(new() { date = new DateTime(2024, 3, 5), expenses = "TEA", amount = 20, BranchId = 2 });
        Find<ImageButton>(expenses).SendClicked();
        await Shows(expenses, "POWER | 400", "WATER | 50", "TEA | 20", "Total : 470");
    });

    [Fact]
    public Task UserAndBranchReportsToastAndLoadNothingUntilOneIsPicked() => Phone.Run(async () =>
    {
        // Shadows the class's Picked. With no user or branch chosen, the refresh arrow must raise
        // exactly one new toast and leave only the footer row. Rows appear only after a choice is
        // made from the view model's list and the 5th is set.
        async Task Picked(string report, string toast, Func<ReportsViewModel, object> choice, params string[] rows)
        {
            var (page, reports) = await Open(report);
            var shown = Phone.Toasts.Count;
            Find<ImageButton>(page).SendClicked();
            Assert.Equal([toast], Phone.Toasts.Skip(shown));
            Assert.Single(Rows(page)); // the footer's sums of nothing

            Find<RadComboBox>(page).SelectedItem = choice(reports);
            Find<DatePicker>(page).Date = new DateTime(2024, 3, 5);
            await Shows(page, rows);
        }

        // Town alone: Sugar 150 plus Salt 5 × 30 = 150 gives 300, half of the day's 600.
        await Picked("Sales By Item | Branch", "Location must be selected.", r => r.Locations.Single(l => l.location == "Town"),
            "Sugar | 1 | 150 | 150", "Salt | 5 | 30 | 150", "Total : 300");
        await Picked("Item Profit | Branch", "Location must be selected.", r => r.Locations.Single(l => l.location == "Town"),
            "Sugar | 1 | 100 | 150 | 50", "Salt | 5 | 100 | 150 | 50", "Total : 200 | Total : 300 | Total : 100");
        await Picked("Expenses | Branch", "Location must be selected.", r => r.Locations.Single(l => l.location == "Market"),
            "WATER | 50", "Total : 50");
        // Only ann's two payments remain, 150 + 150 = 300, both through the cash and Mpesa
        // columns.
        await Picked("Payments By User", "User name must be selected", r => r.Users.Single(u => u.user_name == "ann"),
            "ann | 150 | 0 | 150 | 0 | 0", "ann | 150 | 150 | 0 | 0 | 0", "Total : 300 | Cash : 150 | Mpesa : 150 | Card: 0 | Credit : 0");
    });

    [Fact]
    public Task ProfitAndLossSumsItsRangeAndOpensAgain() => Phone.Run(async () =>
    {
        var (page, reports) = await Open("Profit & Loss");
        var pickers = Views<DatePicker>(page);
        // The range runs from the 4th in the first picker to the 5th in the second.
        pickers[0].Date = new DateTime(2024, 3, 4);
        pickers[1].Date = new DateTime(2024, 3, 5);
        Find<ImageButton>(page).SendClicked();
        // Net profit is the last label, so waiting on it waits for the whole statement.
        await Until(() => Views<Label>(page).Last().Text == "-1,150");
        // The first two labels are skipped. Gross profit is 900 - 600 = 300 and expenses are 1,000
        // + 400 + 50 = 1,450, so net is 300 - 1,450 = -1,150.
        Assert.Equal(["INCOME", "TOTAL INCOME", "900", "COST OF GOODS SOLD", "TOTAL COGS", "600", "GROSS PROFIT", "300",
            "RENT", "1,000", "POWER", "400", "WATER", "50", "TOTAL EXPENSES", "1,450", "NET PROFIT", "-1,150"],
            Views<Label>(page).Select(l => l.Text).Skip(2));

        // With a picked date kept in the view model, opening the page again used to crash the app.
        await Phone.Shell.Navigation.PopAsync();
        var menu = Phone.CurrentPage();
        Find<Button>(menu, b => b.Text == "Profit & Loss").SendClicked();
        // Reopening counts as done once ProfitLossPage is current and the shared view model has
        // finished refreshing.
        await Until(() => Phone.CurrentPage() is ProfitLossPage && !reports.IsRefreshing);

        // A refresh that fails is shown and stops the spinner.
        await Server.StopAsync();
        // With the server stopped, the refresh must still end with IsRefreshing false.
        Find<ImageButton>(Phone.CurrentPage()).SendClicked();
        await Until(() => Phone.Alerts.Count > 0 && !reports.IsRefreshing);
        Assert.All(Phone.Alerts, alert => Assert.StartsWith("error: ", alert));
    });

    [Fact]
    public Task LoadsThatFailAreShownAndStopTheirSpinners() => Phone.Run(async () =>
    {
        StartWith("OW1", "PosSales");
        Find<Button>(Phone.CurrentPage(), b => b.Text == "LET'S START").SendClicked();
        await Until(() => Phone.CurrentPage() is DashboardPage);
        var dashboard = (DashboardViewModel)Phone.CurrentPage().BindingContext;
        // The dashboard's own loads finish before the server stops, so none of its failures add to
        // the alert counts below.
        await Until(() => dashboard.DailyTotalVms != null && !dashboard.IsRefreshing && !dashboard.IsRefreshingChart);
        await Server.StopAsync();

        // The menu's users, branches and stores each show their failure; one failing stops none.
        await Phone.Shell.GoToAsync("//ReportDashBoardPage");
        var menu = Phone.CurrentPage();
        var reports = (ReportsViewModel)menu.BindingContext;
        // Three alerts, one per failing list, show that each load reports on its own.
        await Until(() => Phone.Alerts.Count == 3);
        Assert.All(Phone.Alerts, alert => Assert.StartsWith("error: ", alert));

        // The report's first load, then its refresh arrow.
        Find<Button>(menu, b => b.Text == "Sales Summary").SendClicked();
        // Each failure adds one alert: the first load makes four, the refresh five.
        await Until(() => Phone.Alerts.Count == 4 && !reports.IsRefreshing);
        Find<ImageButton>(Phone.CurrentPage()).SendClicked();
        await Until(() => Phone.Alerts.Count == 5 && !reports.IsRefreshing);
    });
}
