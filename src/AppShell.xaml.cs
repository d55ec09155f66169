using System;
using Microsoft.Maui.Controls;
using MimeTor.ViewModels;
using MimeTor.Views;

namespace MimeTor
{
    public partial class AppShell : Shell
    {
        /// <summary>
        /// Runs once when App sets MainPage, after the theme is set and the tables and settings are
        /// loaded.
        /// </summary>
        public AppShell()
        {
            InitializeComponent();
            // Registered here because these pages are not ShellContent items, so Shell cannot
            // navigate to them by name otherwise.
            Routing.RegisterRoute(nameof(CustomerOrderPage), typeof(CustomerOrderPage));
            Routing.RegisterRoute(nameof(InventoriesPage), typeof(InventoriesPage));
            Routing.RegisterRoute(nameof(CustomerListPage), typeof(CustomerListPage));
        }

        private void Button_OnClicked(object sender, EventArgs e)
        {
            Current.Navigation.PushAsync(new AdminLoginPage(new HomeBaseViewModel()));
            // Closes the flyout so the pushed admin login page is not left behind the open menu.
            Current.FlyoutIsPresented = false;
        }
    }
}
