/*
 * Routes the button tap to admin login when no appId is stored, otherwise to the dashboard or main
 * page depending on a reports flag; both paths load the flyout menus, and the Home flyout entry is
 * then hidden.
 */
using MimeTor.ViewModels;
using Microsoft.Maui.Storage;

namespace MimeTor.Views;
public partial class HomePage : ContentPage
{
    readonly HomeBaseViewModel _viewModel;
    public HomePage(HomeBaseViewModel viewModel)
    {
        _viewModel = viewModel;
        InitializeComponent();
    }

    async void Button_Clicked(object sender, EventArgs e)
    {
        // A missing key returns the empty default, so an absent or blank appId is treated as not
        // set.
        if (string.IsNullOrWhiteSpace(Preferences.Get("appId", "")))
        {
            await Shell.Current.GoToAsync("//AdminLoginPage");
            await Controls.AppConstant.AddFlyOutMenusDetails();
        }
        else
        {
            await Controls.AppConstant.AddFlyOutMenusDetails();
            if (Services.Helper.Connector.ShowReports)
            {
                await Shell.Current.GoToAsync("//DashboardPage");
            }
            else
            {
                await Shell.Current.GoToAsync("//MainPage");
            }
        }
        // The title must match exactly; if no item is titled Home, nothing is hidden.
        var homeItem = Shell.Current.Items.FirstOrDefault(f => f.Title == "Home");
        if (homeItem != null)
        {
            homeItem.CurrentItem.FlyoutItemIsVisible = false;
        }
    }
}
