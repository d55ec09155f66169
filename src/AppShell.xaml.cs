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
            // The menus' pages get no global routes: AppConstant adds them as Shell items under
            // these same route names, and a route may stand only once.
        }

        private void Button_OnClicked(object sender, EventArgs e)
        {
            Current.Navigation.PushAsync(new AdminLoginPage(new HomeBaseViewModel()));
            // Closes the flyout so the pushed admin login page is not left behind the open menu.
            Current.FlyoutIsPresented = false;
        }
    }
}
