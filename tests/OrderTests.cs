/*
 * Tests the order screens of an Ordering profile: the orders list, the customer and item pickers,
 * and local drafts that are later sent to the server. Helpers drive the pickers and the quantity
 * popup as a user would. After each step they wait on a page type or a command's IsRunning,
 * because the app works in the background. Draft lines are read straight from the device's
 * OrderItems table, while Data shows what reached the server. Order casts the current page's view
 * model, so it can be used only while CustomerOrderPage is shown.
 */
extern alias server;
using MimeTor.Database.Models;
using MimeTor.Services.Helper;
using Telerik.Maui.Controls.Compatibility.DataControls;
using MimeTor.ViewModels;
using MimeTor.Views;
using PhoneHost;
using Telerik.Maui.Controls;
using Telerik.Maui.Controls.Compatibility.DataGrid;

namespace MimeTor.Tests;

public class OrderTests : AppTest
{
    [Fact]
    public Task OrdersListShowsTheChosenDaysOrdersAndTheTappedOrdersDetails() => Phone.Run(async () =>
    {
        // An order dated now gives the list's first load, which shows the current day, exactly one
        // row.
        Data.Orders.Add(new server::MimeTor.Models.TblOrderSalesSummary { OrderNumber = "T-1", OrderDate = DateTime.Now, Items = [] });
        var page = await OpenMenu(nameof(MainPage));
        var orders = (MainViewModel)page.BindingContext;
        await Until(() => orders.OrderSalesSummary.Count > 0);
        Assert.Equal("T-1", Assert.Single(orders.OrderSalesSummary).OrderNumber);

        // Accepting another date replaces the list with only that day's orders.
        Find<RadDatePicker>(page).SendAccept(new DateTime(2024, 3, 5));
        await Until(() => !orders.FilterWithDateCommand.IsRunning);
        var order = Assert.Single(orders.OrderSalesSummary);
        Assert.Equal("R7-0002/050324", order.OrderNumber);

        // Selecting a row opens its details. Each line is quantity times price, and EnteredTotal
        // is their sum: 90 + 150 = 240.
        Find<RadDataGrid>(page).SendSelectionChanged(order);
        await Until(() => Phone.CurrentPage() is CustomerOrderDetailsPage);
        var details = Phone.CurrentPage();
        Assert.Equal("R7-0002/050324", details.Title);
        Assert.Contains("Gamma Mart", details.GetVisualTreeDescendants().OfType<Label>().Select(l => l.Text));
        Assert.Equal(["3 x 30 = 90", "1 x 150 = 150"], orders.SelectedOrderItems.Select(l => $"{l.PriceLine} = {l.LineTotal:0.##}"));
        Assert.Equal(240, orders.EnteredTotal);

        // Back on the list, the same row taps again and opens its details once.
        await Phone.Shell.Navigation.PopAsync();
        Find<RadDataGrid>(page).SendSelectionChanged(order);
        await Until(() => Phone.CurrentPage() is CustomerOrderDetailsPage);
        // Skip(1) drops the root page, so a single page left on the stack shows the second tap
        // pushed the details only once.
        Assert.Single(Phone.Shell.Navigation.NavigationStack.Skip(1));
    });

    private CustomerOrderViewModel Order => (CustomerOrderViewModel)Phone.Shell.CurrentPage.BindingContext;

    /// <summary>Opens the Order menu once it has loaded the open order's lines.</summary>
    private async Task OpenOrder()
    {
        // OpenMenu saves the profile again through StartWith and restarts the app, so each call is
        // a fresh start. IsRefreshing turning false marks the open order's lines as loaded.
        await OpenMenu(nameof(CustomerOrderPage));
        await Until(() => !Order.IsRefreshing);
    }

    /// <summary>Picks the customer on the customer picker, as a finger would.</summary>
    private async Task PickCustomer(string name)
    {
        Order.ShowCustomersFindCommand.Execute(null);
        await Until(() => Phone.CurrentPage() is CustomersFindPage);
        var picker = (CustomersFindViewModel)Phone.CurrentPage().BindingContext;
        // None cached on the device at first: the server's customers are loaded and cached.
        await Until(() => Connector.GetConnection().Table<Customer>().Count() == 3 && !picker.IsRefreshing);
        // Typing in the search bar filters the picker. The name must match exactly one customer,
        // or Assert.Single fails.
        Find<SearchBar>(Phone.CurrentPage()).Text = name;
        Find<RadListView>(Phone.CurrentPage()).SendItemTapped(Assert.Single(picker.Customers));
        await Until(() => Phone.CurrentPage() is CustomerOrderPage);
    }

    /// <summary>Taps the item on the item picker and enters the quantity in the popup.</summary>
    private async Task AddItem(string search, int quantity)
    {
        Order.ShowInventoriesFindCommand.Execute(null);
        await Until(() => Phone.CurrentPage() is InventoryFindPage);
        var items = (InventoryListViewModel)Phone.CurrentPage().BindingContext;
        await Until(() => !items.IsRefreshing);
        // The search goes through the view model's SearchValue and SearchCommand, not the search
        // bar. The text must narrow the items to exactly one.
        items.SearchValue = search;
        items.SearchCommand.Execute(null);
        await Until(() => items.Items.Count == 1);
        Find<RadListView>(Phone.CurrentPage()).SendItemTapped(items.Items[0]);
        // Tapping the item opens the quantity popup, and Save adds the line. The picker page is
        // then popped to return to the order.
        await EnterQuantity("Save", quantity);
        await Shell.Current.Navigation.PopAsync();
    }

    private static async Task EnterQuantity(string button, int? quantity)
    {
        var popup = await Phone.NextPopup();
        // A null quantity leaves the input empty, as an emptied entry would.
        Find<RadNumericInput>(popup).Value = quantity;
        Find<Button>(popup, b => b.Text == button).SendClicked();
    }

    /// <summary>Taps the draft with this number on the drafts list.</summary>
    private async Task ReopenDraft(string number)
    {
        Order.GoToSummaryCommand.Execute(null);
        await Until(() => Phone.CurrentPage() is LocalOrdersPage);
        var drafts = (LocalOrdersViewModel)Phone.CurrentPage().BindingContext;
        await Until(() => drafts.AppEntriesSummary.Any(d => d.OrderNumber == number));
        // The number must appear exactly once on the list, or Single fails.
        Find<RadListView>(Phone.CurrentPage()).SendItemTapped(drafts.AppEntriesSummary.Single(d => d.OrderNumber == number));
        await Until(() => Phone.CurrentPage() is CustomerOrderPage);
    }

    /// <summary>
    /// Lines of every draft on the device, since the table is read without a filter.
    /// </summary>
    private static List<OrderItems> DraftLines() => Connector.GetConnection().Table<OrderItems>().ToList();

    [Fact]
    public Task CustomerPickerLoadsCachesFiltersAndSetsTheCustomer() => Phone.Run(async () =>
    {
        await OpenOrder();
        Order.ShowInventoriesFindCommand.Execute(null);
        // Items cannot be picked before a customer: the command alerts and stays on the order
        // page.
        Assert.Contains("Error: Customer not selected!", Phone.Alerts);
        Assert.IsType<CustomerOrderPage>(Phone.CurrentPage());

        await PickCustomer("beta");
        Assert.Equal("C002", Order.SelectedCustomer.cust_account);

        // Typing after Refresh filters the reloaded list: a customer just added on the server is found.
        Data.Customers.Add(new server::MimeTor.Models.Customer { cust_account = "C004", cust_name = "Delta Deli" });
        Order.ShowCustomersFindCommand.Execute(null);
        await Until(() => Phone.CurrentPage() is CustomersFindPage);
        var picker = (CustomersFindViewModel)Phone.CurrentPage().BindingContext;
        // The three cached customers show first; only Refresh reloads from the server and reaches
        // four.
        await Until(() => picker.Customers.Count == 3);
        picker.RefreshCommand.Execute(null);
        await Until(() => picker.Customers.Count == 4);
        Find<SearchBar>(Phone.CurrentPage()).Text = "delta";
        Find<RadListView>(Phone.CurrentPage()).SendItemTapped(Assert.Single(picker.Customers));
        await Until(() => Phone.CurrentPage() is CustomerOrderPage);
        Assert.Equal("C004", Order.SelectedCustomer.cust_account);

        // Nothing cached and the server down: the picker says why and stops its spinner.
        Connector.GetConnection().DeleteAll<Customer>();
        await Server.StopAsync();
        Phone.Alerts.Clear();
        Order.ShowCustomersFindCommand.Execute(null);
        await Until(() => Phone.Alerts.Any());
        Assert.StartsWith("Error: ", Phone.Alerts.Single());
        Assert.False(picker.IsRefreshing);
    });

    [Fact]
    public Task LinesAreKeptAsADraftUnderOneNumberAndTheTotalFollowsThem() => Phone.Run(async () =>
    {
        await OpenOrder();
        await PickCustomer("alpha");
        // Both lower-case and upper-case search text find a single item.
        await AddItem("sal", 3);
        await AddItem("SUG", 2);

        var lines = DraftLines();
        Assert.Equal(2, lines.Count);
        // Every line carries the order's AppId as its OrderNumber. The first draft's number starts
        // with the rep id R7 and 0001.
        Assert.All(lines, l => Assert.Equal(Order.AppId, l.OrderNumber));
        Assert.StartsWith("R7-0001/", Order.AppId);
        // Salt costs 30 and Sugar 150, so 3 x 30 + 2 x 150 = 390.
        Assert.Equal(390, Order.EnteredTotal);
        // Picking items also left the two stock items cached on the device.
        Assert.Equal(2, Connector.GetConnection().Table<StockItems>().Count());

        Order.EditTaskCommand.Execute(Order.SelectedOrderItems.First(l => l.ItemName == "Salt"));
        await EnterQuantity("Update", 5);
        // Salt raised to 5 gives 5 x 30 + 2 x 150 = 450, both on screen and in the stored line.
        await Until(() => Order.EnteredTotal == 450);
        Assert.Equal(5, DraftLines().Single(l => l.ItemName == "Salt").Qty);

        // A cleared quantity changes nothing.
        Order.EditTaskCommand.Execute(Order.SelectedOrderItems.First(l => l.ItemName == "Salt"));
        await EnterQuantity("Update", null);
        Assert.Equal((450m, 5m), (Order.EnteredTotal, DraftLines().Single(l => l.ItemName == "Salt").Qty));

        Order.DeleteTaskCommand.Execute(Order.SelectedOrderItems.First(l => l.ItemName == "Sugar"));
        await Until(() => Order.SelectedOrderItems.Count == 1);
        // Only Salt remains: 5 x 30 = 150, on one line.
        Assert.Equal((150m, 1), (Order.EnteredTotal, Order.ItemsCount));
        Assert.Equal("Salt", Assert.Single(DraftLines()).ItemName);
    });

    [Fact]
    public Task ADraftReopensFromTheListAndADeletedOneGivesWayToANewNumber() => Phone.Run(async () =>
    {
        await OpenOrder();
        await PickCustomer("gamma");
        await AddItem("salt", 4);
        var number = Order.AppId;

        // A new start shows an empty order; the draft comes back from the drafts list.
        await OpenOrder();
        Assert.Empty(Order.SelectedOrderItems);
        await ReopenDraft(number);
        Assert.Equal((number, "Gamma Mart", 120m), (Order.AppId, Order.SelectedCustomer.cust_name, Order.EnteredTotal));
        Assert.Equal("4 x 30", Assert.Single(Order.SelectedOrderItems).PriceLine);

        // Deleting the draft removes its lines and its summary row. The next draft must then get
        // 0002, so the freed number is not reused.
        await Order.DeleteOrderCommand.ExecuteAsync(null);
        Assert.Empty(DraftLines());
        Assert.Empty(Connector.GetConnection().Table<OrderSummary>().ToList());
        await PickCustomer("gamma");
        await AddItem("salt", 1);
        Assert.NotEqual(number, Order.AppId);
        Assert.StartsWith("R7-0002/", Order.AppId);
    });

    [Fact]
    public Task DraftsSharingAnItemKeepTheirOwnLinesAndAReopenedDraftSendsTheSumOfItsLines() => Phone.Run(async () =>
    {
        await OpenOrder();
        await PickCustomer("alpha");
        await AddItem("sugar", 1);
        await AddItem("salt", 2);
        Order.EditTaskCommand.Execute(Order.SelectedOrderItems.First(l => l.ItemName == "Salt"));
        await EnterQuantity("Update", 5);
        // Sugar 1 x 150 plus Salt 5 x 30 gives 300.
        await Until(() => Order.EnteredTotal == 300);
        var first = Order.AppId;

        // After a restart a second draft takes both items, then drops one.
        await OpenOrder();
        await PickCustomer("beta");
        await AddItem("salt", 1);
        await AddItem("sugar", 3);
        // The second draft adds the same two items, then deletes its Sugar line. The first draft's
        // lines must not change with it.
        Order.DeleteTaskCommand.Execute(Order.SelectedOrderItems.First(l => l.ItemName == "Sugar"));
        await Until(() => Order.SelectedOrderItems.Count == 1);
        var second = Order.AppId;

        await OpenOrder();
        await ReopenDraft(first);
        // Reopened, the first draft still has its own quantities, untouched by the second draft's
        // lines for the same items.
        Assert.Equal(["1 x 150", "5 x 30"], Order.SelectedOrderItems.Select(l => l.PriceLine));
        Assert.Equal(300, Order.EnteredTotal);
        Order.SaveOrderLocalCommand.Execute(null);
        // AppId returning to "0" marks the send as finished and the screen as reset.
        await Until(() => Order.AppId == "0");
        // The server receives the sum of the draft's lines, 150 + 150.
        Assert.Equal(300, Data.Orders.Single(o => o.OrderNumber == first).OrderAmount);

        await Order.CloseSavingCommand.ExecuteAsync(null);
        await ReopenDraft(second);
        // After the saving page closes, the second draft reopens with only its Salt line, 1 x 30 =
        // 30.
        Assert.Equal((30m, "1 x 30"), (Order.EnteredTotal, Assert.Single(Order.SelectedOrderItems).PriceLine));
    });

    [Fact]
    public Task SendingPostsTheOrderDeletesTheDraftAndClearsTheScreen() => Phone.Run(async () =>
    {
        await OpenOrder();
        Order.SaveOrderLocalCommand.Execute(null);
        // An order with no lines is refused with an alert.
        await Until(() => Phone.Alerts.Contains("Save Error: No Items To Save"));

        await PickCustomer("beta");
        await AddItem("sugar", 2);
        await AddItem("salt", 10);
        var number = Order.AppId;

        // A search shows some lines; the total and the send still cover the whole order.
        Find<SearchBar>(Phone.CurrentPage()).Text = "salt";
        await Until(() => Order.SelectedOrderItems.Count == 1);
        // Only Salt is shown, yet the total still covers both lines: 2 x 150 + 10 x 30 = 600.
        Assert.Equal(600, Order.EnteredTotal);
        Order.SaveOrderLocalCommand.Execute(null);
        await Until(() => Order.AppId == "0");
        // After the send, the app shows the saving page.
        Assert.IsType<SavingPage>(Phone.CurrentPage());

        var sent = Data.Orders.Single(o => o.OrderNumber == number);
        Assert.Equal(("C002", 600m), (sent.CustomerAccount, sent.OrderAmount));
        // Lines reach the server in the order they were added; quantities are compared without
        // decimals.
        Assert.Equal(["Sugar 2", "Salt 10"], sent.Items.Select(i => $"{i.stk_description} {i.quantity:0}"));
        Assert.Empty(DraftLines());
        Assert.Empty(Order.SelectedOrderItems);
        Assert.Equal(0, Order.EnteredTotal);

        // The sent order shows in the orders list for its date.
        await Phone.Shell.GoToAsync("//" + nameof(MainPage));
        var orders = (MainViewModel)Phone.CurrentPage().BindingContext;
        // Waits instead of asserting at once, because the orders list loads in the background
        // after navigating.
        await Until(() => orders.OrderSalesSummary.Any(o => o.OrderNumber == number));
    });
}
