/*
 * Checks the owner's dashboard, reached by starting with a PosSales profile. After the first load
 * settles, picking a day on the DatePicker must reload every card and every chart series for that
 * day.
 */
using MimeTor.ViewModels;
using MimeTor.Views;
using PhoneHost;

namespace MimeTor.Tests;

public class DashboardTests : AppTest
{
    [Fact]
    public Task PickingADateShowsThatDaysFigures() => Phone.Run(async () =>
    {
        StartWith("OW1", "PosSales");
        Find<Button>(Phone.CurrentPage(), b => b.Text == "LET'S START").SendClicked();
        await Until(() => Phone.CurrentPage() is DashboardPage);
        var page = Phone.CurrentPage();
        var dashboard = (DashboardViewModel)page.BindingContext;
        // All three conditions mark the first load as finished. Waiting on them keeps the date
        // change from overlapping that load.
        await Until(() => dashboard.DailyTotalVms != null && !dashboard.IsRefreshing && !dashboard.IsRefreshingChart);
        Assert.Equal("Today's Sales", dashboard.TodaySales);

        Find<DatePicker>(page).Date = new DateTime(2024, 3, 5);
        // The daily series starts on the Monday of the picked day's week. Its first date moving to
        // that Monday signals the reload.
        await Until(() => dashboard.DailyTotalVms[0].sales_date == "2024-03-04");
        // The first twelve labels in visual-tree order are the summary cards. Amounts use
        // thousands separators, as in 1,000.
        Assert.Equal(["Mar/05's Sales", "Sales: 600", "Clients: 3", "Cash: 250", "M-Pesa: 150", "Credit: 200",
            "Credit Paid In: 120", "Mar/05's Purchases", "Purchases: 1,000", "Stock Value", "Cost: 2,000", "Selling: 3,000"],
            page.GetVisualTreeDescendants().OfType<Label>().Select(l => l.Text).Take(12));
        Assert.Equal(["Millers 1000"], dashboard.Purchasesummary.Select(p => $"{p.supplier_name} {p.purchases_amount}"));
        Assert.Equal(["Mar 2024 900"], dashboard.AnnualMonthTotalVms.Where(m => m.amount != 0).Select(m => $"{m.monthYear} {m.amount}"));
        Assert.Equal(["2024-03-04 300", "2024-03-05 600"], dashboard.MonthlyTotalVms.Where(m => m.amount != 0).Select(m => $"{m.sales_date} {m.amount}"));
        Assert.Equal(["04 Mar - 10 Mar 900"], dashboard.WeeklyTotalVms.Where(w => w.amount != 0).Select(w => $"{w.Week} {w.amount}"));
        // Only days with sales are compared: the picked Tuesday and the Monday before it.
        Assert.Equal(["Mon 300", "Tue 600"], dashboard.DailyTotalVms.Where(d => d.amount != 0).Select(d => $"{d.Day} {d.amount}"));
    });
}
