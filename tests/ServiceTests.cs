/*
 * Calls the app's inventory, reports, customers and profile services against the test server, and
 * checks each result read back. It also exercises the local unit, settings and customer stores
 * against the device database. Services come from the provider of a started app, except
 * ProfileService, which is built directly and given the app's HttpClient.
 */
using Microsoft.Extensions.DependencyInjection;
using MimeTor.Database.Models;
using MimeTor.Database.Repository.Customers;
using MimeTor.Database.Repository.Settings;
using MimeTor.Database.Repository.Units;
using MimeTor.Models;
using MimeTor.Services.Customers;
using MimeTor.Services.Helper;
using MimeTor.Services.Inventory;
using MimeTor.Services.Profile;
using MimeTor.Services.Reports;
using PhoneHost;
using Customer = MimeTor.Database.Models.Customer;

namespace MimeTor.Tests;

/// <summary>The calls the app's classes offer that no screen makes yet.</summary>
public class ServiceTests : AppTest
{
    [Fact]
    public Task ServerCallsSaveAndReadBack() => Phone.Run(async () =>
    {
        // The app is started once before the url preference is written and again after it; the
        // services used come from the second start.
        Phone.Start();
        Preferences.Set("url", Url);
        var services = Phone.Start().Services;
        var inventory = services.GetRequiredService<IInventoryService>();
        var reports = services.GetRequiredService<IReportsService>();
        var client = services.GetRequiredService<HttpClient>();

        var saved = await inventory.SaveUpdateInventory([
            new StockItem { stock_itemid = 2, stk_code = "S2", stk_description = "Sea Salt", uom = "PKT", quantity = 40, stk_cost_price = 20, stk_sale_price_one = 35 },
            new StockItem { stock_itemid = 3, stk_code = "S3", stk_description = "Rice", uom = "KG", quantity = 5, stk_sale_price_one = 200 }]);
        // Item 2 already existed and is replaced, while item 3 is new. So the summary reads 1
        // added, 1 replaced, and Salt becomes Sea Salt in place between Sugar and Rice.
        Assert.Equal((true, "Saved 2 stock items (1 added, 1 replaced)."), (saved.Item1, saved.Item2));
        Assert.Equal(["Sugar", "Sea Salt", "Rice"], Data.StockItems.Select(i => i.stk_description));
        // An item carrying nothing but an id is refused, so the first element of the result is
        // false.
        Assert.False((await inventory.SaveUpdateInventory([new StockItem { stock_itemid = 4 }])).Item1);
        Assert.Equal("Saved 1 units (1 added, 0 replaced).",
            (await inventory.SaveUnits([new Unit { id_unit = 2, uom = "Packet", unit_symbol = "PKT" }])).Item2);
        Assert.Equal(["KG", "PKT"], (await inventory.GetUnits()).Select(u => u.unit_symbol));

        Assert.Equal("C002", Assert.Single(await services.GetRequiredService<ICustomersService>().GetCustomers("BETA")).cust_account);

        var profiles = new ProfileService();
        // The profile is saved and then read back by its SalesAppId with the same client.
        await profiles.SaveCreatedProfile(new TblAppProfile { SalesAppId = "R7", sales_rep_name = "Rita", AppType = "Ordering", BaseUri = Url }, client);
        var profile = await profiles.GetProfileAsync("R7", client);
        Assert.Equal(("Rita", "Ordering", Url), (profile.sales_rep_name, profile.AppType, profile.BaseUri));

        // Without arguments the valuation lists every stock item; with a date string it still
        // returns all three.
        Assert.Equal(["Sugar", "Sea Salt", "Rice"], (await reports.StockValuationByDate()).Select(i => i.description));
        Assert.Equal(3, (await reports.StockValuationByDate("2024-03-05")).Count);
        // By item id 2: cost 40 × 20 = 800 and sales value 40 × 35 = 1400, from the quantity and
        // prices saved above.
        var salt = Assert.Single(await reports.StockValuationByDate(2));
        Assert.Equal(("Sea Salt", 800m, 1400m), (salt.description, salt.costvalue, salt.SalesValue));
        // Store stock includes a row with no store name, and store 1 holds only Sugar.
        Assert.Equal(["Main", "Back", null], (await reports.GetStoreStock()).Select(i => i.storeName));
        Assert.Equal("Sugar", Assert.Single(await reports.GetStoreStock(1)).stk_description);
    });

    [Fact]
    public Task LocalStoresKeepWhatIsSaved() => Phone.Run(async () =>
    {
        var services = Phone.Start().Services;

        var units = services.GetRequiredService<IDbUnitsService>();
        Assert.True(units.UploadUnits([new() { id_unit = 1, Uom = "KG", PosMultiplier = 1 }, new() { id_unit = 2, Uom = "PKT", PosMultiplier = 6 }]));
        // UpdateUnits with Id 2 changes the second uploaded unit, so the list reads KG 1 then BOX
        // 12.
        Assert.True(units.UpdateUnits(new() { Id = 2, id_unit = 2, Uom = "BOX", PosMultiplier = 12 }));
        Assert.Equal(["KG 1", "BOX 12"], (await units.GetUnitsAsync()).Select(u => $"{u.Uom} {u.PosMultiplier}"));

        // The one settings row is overwritten whatever Id the new values carry.
        var settings = services.GetRequiredService<ISettingsService>();
        // A fresh database starts with Admin set to "salesadmin".
        Assert.Equal("salesadmin", settings.GetSettings().Admin);
        Assert.True(settings.UpdateSettings(new Settings { Id = 5, Admin = "boss", AppTheme = "Dark" }));
        var stored = Assert.Single(Connector.GetConnection().Table<Settings>().ToList());
        Assert.Equal((1, "boss", "Dark"), (stored.Id, stored.Admin, stored.AppTheme));

        var customers = services.GetRequiredService<IDbCustomersService>();
        customers.SaveCustomers([new Customer { CustomerAccount = "C001", CustomerName = "Alpha" }]);
        // Updates match by CustomerAccount: C001 exists and is renamed, while C009 doesn't,
        // returns false and adds no row.
        Assert.True(customers.UpdateCustomer(new Customer { CustomerAccount = "C001", CustomerName = "Alpha Shop" }));
        Assert.False(customers.UpdateCustomer(new Customer { CustomerAccount = "C009", CustomerName = "Nobody" }));
        Assert.Equal("Alpha Shop", Assert.Single(await customers.GetCustomerAsync()).CustomerName);

        Connector.GetConnection().Insert(new TempCustomer { CustomerName = "Walk In", CustomerTel = "0700" });
        // The temp-customer lookup finds "Walk In" by "Walk" but returns null for "In".
        Assert.Equal("0700", (await customers.GetTempCustomerAsync("Walk")).CustomerTel);
        Assert.Null(await customers.GetTempCustomerAsync("In"));
    });
}
