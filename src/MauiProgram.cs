/*
 * Builds the MAUI app. It turns on Telerik and the Community Toolkit, creates one HttpClient whose
 * base address comes from the saved "url" preference, and registers the messenger, local-database
 * services, API services, view models and pages in the container. Lifetimes matter. The services
 * and three view models are singletons, so their state lasts across navigation. The other five
 * view models and all eight pages are transient, so a new one is built each time one is resolved.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Mvvm.Messaging;
using MimeTor.Database.Repository.Customers;
using MimeTor.Database.Repository.Inventories;
using MimeTor.Database.Repository.Orders;
using MimeTor.Database.Repository.Settings;
using MimeTor.Database.Repository.Units;
using MimeTor.Services.Customers;
using MimeTor.Services.Dashboard;
using MimeTor.Services.Helper;
using MimeTor.Services.Inventory;
using MimeTor.Services.Orders;
using MimeTor.Services.Purchase;
using MimeTor.Services.Reports;
using MimeTor.ViewModels;
using MimeTor.Views;
using Telerik.Maui.Controls.Compatibility;

namespace MimeTor;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .UseTelerik()
            .UseMauiCommunityToolkit();

        // Every back-office call goes through one client on the Base Url saved on the profile page.
        var client = new HttpClient();
        // The preference is read once, here. A missing or relative value fails TryCreate (the
        // empty default does too), so BaseAddress stays unset and requests with relative paths
        // such as "api/profile/..." then throw.
        if (Uri.TryCreate(Preferences.Get("url", ""), UriKind.Absolute, out var baseAddress))
        {
            client.BaseAddress = baseAddress;
        }

        var services = builder.Services;
        // It is registered as an instance, so every service that takes an HttpClient shares this
        // one client and its base address.
        services.AddSingleton(client);
        // The default WeakReferenceMessenger holds recipients weakly, so a registered object that
        // nothing else references can be collected and stop receiving messages.
        services.AddSingleton<IMessenger>(WeakReferenceMessenger.Default);
        services.AddSingleton<IAlertService, AlertService>();

        services.AddSingleton<IDbCustomersService, DbCustomersService>();
        services.AddSingleton<IDbInventoryService, DbInventoryService>();
        services.AddSingleton<IDbCustomerOrdersService, DbCustomerOrdersService>();
        services.AddSingleton<IDbUnitsService, DbUnitsService>();
        services.AddSingleton<ISettingsService, SettingsService>();

        services.AddSingleton<ICustomersService, CustomersService>();
        services.AddSingleton<ICustomerOrderService, CustomerOrderService>();
        services.AddSingleton<IInventoryService, InventoryService>();
        services.AddSingleton<IDashboardService, DashboardService>();
        services.AddSingleton<IReportsService, ReportsService>();
        services.AddSingleton<IPurchaseService, PurchaseService>();

        // The order screen and its two pickers talk through the messenger, so each is one instance.
        services.AddSingleton<CustomerOrderViewModel>();
        services.AddSingleton<CustomersFindViewModel>();
        services.AddSingleton<InventoryListViewModel>();
        // These transient view models start empty each time their page is built, so nothing set on
        // them carries over to the next visit.
        services.AddTransient<HomeBaseViewModel>();
        services.AddTransient<MainViewModel>();
        services.AddTransient<CustomerListViewModel>();
        services.AddTransient<DashboardViewModel>();
        services.AddTransient<ReportsViewModel>();

        services.AddTransient<HomePage>();
        services.AddTransient<AdminLoginPage>();
        services.AddTransient<MainPage>();
        services.AddTransient<CustomerOrderPage>();
        services.AddTransient<InventoriesPage>();
        services.AddTransient<CustomerListPage>();
        services.AddTransient<DashboardPage>();
        services.AddTransient<ReportDashBoardPage>();

        return builder.Build();
    }
}
