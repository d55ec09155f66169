/*
 * Tests where the start screen leads and how the admin sign-in and profile pages behave. Each step
 * begins with Phone.Start and the LET'S START button. Where that button leads depends on the appId
 * and type preferences that StartWith saves, or on none being saved, which leads to the admin
 * login. SignIn fills the page's first two entries and waits for the login command, so each
 * assertion sees the state after one attempt.
 */
using MimeTor.ViewModels;
using MimeTor.Views;
using PhoneHost;

namespace MimeTor.Tests;

public class LoginTests : AppTest
{
    [Fact]
    public Task HomeRoutesByTheSavedAppIdAndType() => Phone.Run(async () =>
    {
        // Nothing is saved in the fresh home folder, so the start button leads to the admin login.
        Phone.Start();
        Find<Button>(Phone.CurrentPage(), b => b.Text == "LET'S START").SendClicked();
        await Until(() => Phone.CurrentPage() is AdminLoginPage);

        StartWith("R7", "Ordering");
        Find<Button>(Phone.CurrentPage(), b => b.Text == "LET'S START").SendClicked();
        await Until(() => Phone.CurrentPage() is MainPage);
        // An Ordering profile gets the sales rep's four menus; a PosSales profile gets only
        // Dashboard and Reports.
        Assert.Equal(["Orders", "Order", "Inventories", "Customers"], Phone.FlyoutEntries());

        StartWith("OW1", "PosSales");
        Find<Button>(Phone.CurrentPage(), b => b.Text == "LET'S START").SendClicked();
        await Until(() => Phone.CurrentPage() is DashboardPage);
        Assert.Equal(["Dashboard", "Reports"], Phone.FlyoutEntries());
    });

    private static async Task SignIn(string user, string password)
    {
        var page = Phone.CurrentPage();
        // Relies on the user name being the first Entry and the password the second in visual-tree
        // order.
        var entries = page.GetVisualTreeDescendants().OfType<Entry>().ToList();
        entries[0].Text = user;
        entries[1].Text = password;
        // Find without a match takes the page's first button, which must be the sign-in button.
        Find<Button>(page).SendClicked();
        await Until(() => !((HomeBaseViewModel)page.BindingContext).LoginCommand.IsRunning);
    }

    [Fact]
    public Task AdminLoginChecksThePairThenOpensTheProfileOrTheMenus() => Phone.Run(async () =>
    {
        Phone.Start();
        Find<Button>(Phone.CurrentPage(), b => b.Text == "LET'S START").SendClicked();
        await Until(() => Phone.CurrentPage() is AdminLoginPage);

        // A blank user name is checked before the password. Neither check leaves the page. These
        // answers come as toasts, while a wrong pair comes as an alert.
        await SignIn(" ", "x");
        Assert.Equal("Username is required!", Phone.Toasts.Last());
        await SignIn("salesadmin", "");
        Assert.Equal("Password is required!", Phone.Toasts.Last());
        Assert.IsType<AdminLoginPage>(Phone.CurrentPage());

        await SignIn("salesadmin", "wrong");
        Assert.Contains("Not Found!.: Admin User cannot be Selected", Phone.Alerts);

        // No Base Url saved yet: the server cannot be found, so the profile page opens.
        await SignIn("salesadmin", "<ADMIN_PASSWORD>");
        await Until(() => Phone.CurrentPage() is ProfilePage);

        // Server found and an app id saved: the menus, also when signing in again from the footer.
        StartWith("R7", "Ordering");
        Find<Button>(Phone.CurrentPage(), b => b.Text == "LET'S START").SendClicked();
        await Until(() => Phone.CurrentPage() is MainPage);
        // The flyout footer is searched as its own element tree, since it is not under the current
        // page.
        Find<Button>((Element)Phone.Shell.FlyoutFooter, b => b.Text == "Admin | App Profile").SendClicked();
        await Until(() => Phone.CurrentPage() is AdminLoginPage);
        await SignIn("salesadmin", "<ADMIN_PASSWORD>");
        await Until(() => Phone.CurrentPage() is MainPage);
        Assert.Equal(["Orders", "Order", "Inventories", "Customers"], Phone.FlyoutEntries());
    });

    [Fact]
    public Task ProfileCheckFillsTheRepAndSaveKeepsItForTheNextStart() => Phone.Run(async () =>
    {
        Phone.Start();
        Find<Button>(Phone.CurrentPage(), b => b.Text == "LET'S START").SendClicked();
        await Until(() => Phone.CurrentPage() is AdminLoginPage);
        await SignIn("salesadmin", "<ADMIN_PASSWORD>");
        await Until(() => Phone.CurrentPage() is ProfilePage);
        var page = Phone.CurrentPage();
        var profile = (ProfileViewModel)page.BindingContext;
        var entries = page.GetVisualTreeDescendants().OfType<Entry>().ToList();

        // Puts the app id in the second entry, after the server address, and returns only once the
        // check command has finished.
        async Task Check(string appId)
        {
            entries[1].Text = appId;
            Find<Button>(page, b => b.Text == "Check").SendClicked();
            await Until(() => !profile.CheckSalesRepIdCommand.IsRunning);
        }

        // Url ends with a slash, as AppTest builds it. The same string must come back as the
        // profile's BaseUri.
        entries[0].Text = Url;
        await Check("NOPE");
        Assert.Contains("Not Found: Sales Rep Cannot be Found", Phone.Alerts);
        await Check("R7");
        // A found rep fills the name, alias, app type, dashboard flag and base address of
        // AppProfile from the server's data.
        Assert.Equal(("Rita", "East", "Ordering", false, Url), (profile.AppProfile.sales_rep_name,
            profile.AppProfile.Alias, profile.AppProfile.AppType, profile.AppProfile.ShowDashboard, profile.AppProfile.BaseUri));

        Find<Button>(page, b => b.Text == "Save").SendClicked();
        await Until(() => !profile.SaveSettingsCommand.IsRunning);
        // Saving must post exactly one profile to the server and store url, appId, salesrep, type
        // and alias in Preferences.
        Assert.Contains("Save Success: Settings successfully added.App will close.", Phone.Alerts);
        Assert.Equal("R7", Assert.Single(Data.SavedProfiles).SalesAppId);
        Assert.Equal((Url, "R7", "Rita", "Ordering", "East"), (Preferences.Get("url", ""), Preferences.Get("appId", ""),
            Preferences.Get("salesrep", ""), Preferences.Get("type", ""), Preferences.Get("alias", "")));

        // This start does not go through StartWith, so the preferences saved by the profile page
        // alone must route past the admin login to the menus.
        Phone.Start();
        Find<Button>(Phone.CurrentPage(), b => b.Text == "LET'S START").SendClicked();
        await Until(() => Phone.CurrentPage() is MainPage);
    });
}
