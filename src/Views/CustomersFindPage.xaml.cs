/*
 * Loads customers from the local database into the view model whenever the page appears, mapping
 * each stored row to a Models.Customer, and falls back to the view model's pull-to-refresh when
 * the store is empty. Tapping a list row sends the chosen customer through the messenger and then
 * runs the view model's go-back command.
 */
using CommunityToolkit.Mvvm.Messaging;
using MimeTor.Database.Repository.Customers;
using MimeTor.Services.Helper.Messager;
using MimeTor.ViewModels;
using Telerik.Maui.Controls.Compatibility.DataControls;

namespace MimeTor.Views;

public partial class CustomersFindPage : ContentPage
{
    private readonly CustomersFindViewModel _viewModel;
    private readonly IMessenger _messenger;
    private readonly IDbCustomersService _dbCustomersService;
    public CustomersFindPage(CustomersFindViewModel viewModel, IMessenger messenger, IDbCustomersService dbCustomersService)
    {
        _viewModel = viewModel;
        _messenger = messenger;
        _dbCustomersService = dbCustomersService;
        InitializeComponent();
        BindingContext = viewModel;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // Refreshing is set before the database read and cleared here only when stored rows exist;
        // when there are none, clearing it is left to PullToRefresh.
        _viewModel.IsRefreshing = true;
        var storedCustomers = (await _dbCustomersService.GetCustomerAsync()).ToList();
        if (storedCustomers.Any())
        {
            _viewModel.Customers = new(storedCustomers.Select(item => new Models.Customer
            {
                ID = item.Id,
                cust_name = item.CustomerName,
                cust_account = item.CustomerAccount
            }).ToList());
            _viewModel.IsRefreshing = false;
        }
        else
        {
            await _viewModel.PullToRefresh();
        }
    }

    void OnTrendingListViewItemTapped(object sender, Telerik.Maui.Controls.Compatibility.DataControls.ListView.ItemTapEventArgs e)
    {
        ListView.SelectedItem = null;
        // The tapped item is cast to Models.Customer, so an item of any other type throws
        // InvalidCastException before the message is sent.
        _messenger.Send(new SelectedMessagingHandler<Models.Customer>((Models.Customer)e.Item));
        _viewModel.GoBackCommand.Execute(null);
    }
}
