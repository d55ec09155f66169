/*
 * Customer list page whose view model reloads every customer each time the page appears, including
 * on return from another page.
 */
using MimeTor.ViewModels;

namespace MimeTor.Views;

public partial class CustomerListPage : ContentPage
{
    private readonly CustomerListViewModel _viewModel;

    public CustomerListPage(CustomerListViewModel viewModel)
    {
        _viewModel = viewModel;
        InitializeComponent();
        BindingContext = viewModel;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        await _viewModel.LoadAllCustomers();
    }
}
