/*
 * Admin login page, bound to a newly built HomeBaseViewModel each time the page is created.
 */
using MimeTor.ViewModels;

namespace MimeTor.Views;

public partial class AdminLoginPage : ContentPage
{
    public AdminLoginPage(HomeBaseViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
