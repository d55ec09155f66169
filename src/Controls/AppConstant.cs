/*
 * Rebuilds the Shell flyout menu according to Connector.ShowReports. Each managed entry is first
 * removed by title. Then either four order-taking entries (Orders, Order, Inventories, Customers)
 * or two reporting entries (Dashboard, Reports) are appended after whatever Shell items remain.
 * Because removal comes before adding, running it again after ShowReports changes swaps one set
 * for the other instead of piling up duplicates.
 */
using MimeTor.Services.Helper;
using MimeTor.ViewModels;
using MimeTor.Views;

namespace MimeTor.Controls;
public class AppConstant : HomeBaseViewModel
{
    /// <summary>
    /// Requires Shell.Current to exist, since every step reads or changes Shell.Current.Items
    /// directly. The async signature is nominal because nothing inside awaits real work.
    /// </summary>
    public static async Task AddFlyOutMenusDetails()
    {
        // The lookup is by exact Title and removes only the first match, so each title set further
        // down must equal the one searched here, or stale entries survive a rebuild.
        var SHOW_INVENTORY = Shell.Current.Items.FirstOrDefault(f => f.Title == "Inventories");
        if (SHOW_INVENTORY != null)
        {
            Shell.Current.Items.Remove(SHOW_INVENTORY);
        }

        var ADD_ORDER_SALES = Shell.Current.Items.FirstOrDefault(f => f.Title == "Order");
        if (ADD_ORDER_SALES != null)
        {
            Shell.Current.Items.Remove(ADD_ORDER_SALES);
        }

        var VIEW_ORDERS_LIST = Shell.Current.Items.FirstOrDefault(f => f.Title == "Orders");
        if (VIEW_ORDERS_LIST != null)
        {
            Shell.Current.Items.Remove(VIEW_ORDERS_LIST);
        }

        var SHOW_CUSTOMERS = Shell.Current.Items.FirstOrDefault(f => f.Title == "Customers");
        if (SHOW_CUSTOMERS != null)
        {
            Shell.Current.Items.Remove(SHOW_CUSTOMERS);
        }

        var VIEW_REPORTS = Shell.Current.Items.FirstOrDefault(f => f.Title == "Reports");
        if (VIEW_REPORTS != null)
        {
            Shell.Current.Items.Remove(VIEW_REPORTS);
        }


        var SHOW_DASHBOARD = Shell.Current.Items.FirstOrDefault(f => f.Title == "Dashboard");
        if (SHOW_DASHBOARD != null)
        {
            Shell.Current.Items.Remove(SHOW_DASHBOARD);
        }

        // False gives the four order-taking entries and true gives only Dashboard and Reports, so
        // the two sets never coexist after this call. Each ShellContent's Route is its page type
        // name.
        if (!Connector.ShowReports)
        {
            var VIEW_ORDERS_LIST_SHELLITEM = new ShellContent
            {
                Icon = "list32.png",
                Title = "Orders",
                ContentTemplate = new DataTemplate(typeof(MainPage)),
                Route = nameof(MainPage)
            };             
            // Add appends, so the flyout order follows the order of these Add calls.
            Shell.Current.Items.Add(VIEW_ORDERS_LIST_SHELLITEM);

            var ADD_ORDER_SALES_SHELLITEM = new ShellContent
            {
                Icon = "shoppingcart32.png",
                Title = "Order",
                ContentTemplate = new DataTemplate(typeof(CustomerOrderPage)),
                Route = nameof(CustomerOrderPage),
            };
            Shell.Current.Items.Add(ADD_ORDER_SALES_SHELLITEM);           

            var SHOW_INVENTORY_SHELLITEM = new ShellContent
            {
                Icon = "order32.png",
                Title = "Inventories",
                ContentTemplate = new DataTemplate(typeof(InventoriesPage)),
                Route = nameof(InventoriesPage)
            };
            Shell.Current.Items.Add(SHOW_INVENTORY_SHELLITEM);

            var SHOW_CUSTOMERS_SHELLITEM = new ShellContent
            {
                Icon = "budget32.png",
                Title = "Customers",
                ContentTemplate = new DataTemplate(typeof(CustomerListPage)),
                Route = nameof(CustomerListPage),
            };
            Shell.Current.Items.Add(SHOW_CUSTOMERS_SHELLITEM);
        }
        else
        {
            var DASHBOARD_SHELLITEM = new ShellContent
            {
                Icon = "dashboard32.png",
                Title = "Dashboard",
                ContentTemplate = new DataTemplate(typeof(DashboardPage)),
                Route = nameof(DashboardPage)
            };
            Shell.Current.Items.Add(DASHBOARD_SHELLITEM);

            var VIEW_REPORTS_SHELLITEM = new ShellContent
            {
                Icon = "report32.png",
                Title = "Reports",
                ContentTemplate = new DataTemplate(typeof(ReportDashBoardPage)),
                Route = nameof(ReportDashBoardPage)
            };
            Shell.Current.Items.Add(VIEW_REPORTS_SHELLITEM);
        }
        // Returns an already completed task, so callers awaiting it continue synchronously.
        await Task.CompletedTask;
    }
}
