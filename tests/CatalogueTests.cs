using MimeTor.Database.Models;
using MimeTor.Services.Helper;
using MimeTor.ViewModels;
using MimeTor.Views;
using PhoneHost;

namespace MimeTor.Tests;

public class CatalogueTests : AppTest
{
    /// <summary>
    /// Item names as the device's stock table returns them, without filtering.
    /// </summary>
    private static List<string> Cached() =>
        Connector.GetConnection().Table<StockItems>().ToList().Select(i => i.ItemName).ToList();

    [Fact]
    public Task InventoriesComeFromTheCacheElseTheServerAndSearchAndRefreshWork() => Phone.Run(async () =>
    {
        var page = await OpenMenu(nameof(InventoriesPage));
        var inventory = (InventoryListViewModel)page.BindingContext;
        await Until(() => inventory.Items.Count == 2 && !inventory.IsRefreshing);
        Assert.Equal(["Sugar", "Salt"], inventory.Items.Select(i => i.stk_description));
        Assert.Equal("Price:  150 (KG)", inventory.Items[0].Price);
        Assert.Equal(["Sugar", "Salt"], Cached());

        // Once cached, the page shows the cache and leaves the server alone.
        Data.StockItems[0].stk_description = "Brown Sugar";
        // Leaving the menu and coming back makes the page load again. Waiting for Items to be
        // replaced, not for a count, shows the reload finished even though the names stay the
        // same.
        await Phone.Shell.GoToAsync("//MainPage");
        Phone.CurrentPage();
        var shown = inventory.Items;
        await Phone.Shell.GoToAsync("//InventoriesPage");
        page = Phone.CurrentPage();
        await Until(() => inventory.Items != shown);
        Assert.Equal(["Sugar", "Salt"], inventory.Items.Select(i => i.stk_description));

        var search = Find<SearchBar>(page);
        // Search ignores case: upper-case text still matches only Salt.
        search.Text = "SAL";
        ((ISearchBarController)search).OnSearchButtonPressed();
        await Until(() => inventory.Items.Count == 1);
        Assert.Equal("Salt", inventory.Items[0].stk_description);

        // The search is cleared before the refresh so the reloaded list shows every item. The
        // server's renamed item must then appear both on screen and in the cache.
        search.Text = "";
        page.ToolbarItems.Single().Command.Execute(null);
        await Until(() => !inventory.RefreshCommand.IsRunning);
        Assert.Equal(["Brown Sugar", "Salt"], inventory.Items.Select(i => i.stk_description));
        Assert.Equal(["Brown Sugar", "Salt"], Cached());
    });

    [Fact]
    public Task CustomersComeFromTheServerRefreshReloadsAndAFailedLoadIsShown() => Phone.Run(async () =>
    {
        var page = await OpenMenu(nameof(CustomerListPage));
        var customers = (CustomerListViewModel)page.BindingContext;
        await Until(() => customers.Customers?.Count == 3 && !customers.IsRefreshing);
        Assert.Equal(["C001", "C002", "C003"], customers.Customers.Select(c => c.cust_account));

        // A customer added on the server shows after a refresh, so this list is read from the
        // server each time.
        Data.Customers.Add(new() { cust_account = "C004", cust_name = "Delta Deli" });
        page.ToolbarItems.Single().Command.Execute(null);
        await Until(() => !customers.LoadAllCustomersCommand.IsRunning);
        Assert.Equal("Delta Deli", customers.Customers.Last().cust_name);

        // With the server stopped, a refresh must give exactly one alert starting with "Error: ",
        // stop the spinner and keep the four customers already loaded.
        await Server.StopAsync();
        page.ToolbarItems.Single().Command.Execute(null);
        await Until(() => !customers.LoadAllCustomersCommand.IsRunning);
        Assert.StartsWith("Error: ", Assert.Single(Phone.Alerts));
        Assert.False(customers.IsRefreshing);
        Assert.Equal(4, customers.Customers.Count);
    });
}
