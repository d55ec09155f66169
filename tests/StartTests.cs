/*
 * Checks what a launch sets up: the first start creates the tables and toasts once, and the app
 * opens on HomePage with only a Home flyout entry.
 */
using MimeTor.Database.Models;
using MimeTor.Services.Helper;
using MimeTor.Views;
using PhoneHost;

namespace MimeTor.Tests;

public class StartTests : AppTest
{
    [Fact]
    public Task FirstLaunchCreatesTheTablesAndEveryLaunchOpensHome() => Phone.Run(() =>
    {
        Phone.Start();
        Assert.Equal(["Tables created successfully"], Phone.Toasts);
        // A second start on the same database shows no toast, and its seeded rows stay single.
        Phone.Start();
        Assert.Empty(Phone.Toasts);

        var connection = Connector.GetConnection();
        Assert.Single(connection.Table<Numbering>().ToList());
        Assert.Equal("salesadmin", Assert.Single(connection.Table<Settings>().ToList()).Admin);
        Assert.Empty(connection.Table<OrderSummary>().ToList());
        Assert.IsType<HomePage>(Phone.CurrentPage());
        Assert.Equal(["Home"], Phone.FlyoutEntries());
        return Task.CompletedTask;
    });
}
