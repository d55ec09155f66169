/*
 * Loads customers from the customers service into the bound Customers list, narrows that list with
 * a case-insensitive name filter, and on pull-to-refresh caps the list and saves it to the local
 * database. Loading starts in the constructor. A messenger subscription sets SelectedCustomer on
 * the main thread whenever a selected-customer message arrives.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using MimeTor.Database.Models;
using MimeTor.Database.Repository.Customers;
using MimeTor.Models;
using MimeTor.Services.Customers;
using MimeTor.Services.Helper;
using MimeTor.Services.Helper.Messager;
using System;
using System.Linq;
using Customer = MimeTor.Models.Customer;

namespace MimeTor.ViewModels;

public partial class CustomersFindViewModel : BaseViewModel
{
    /// <summary>
    /// _customersLocal keeps the full list that filtering searches and restores; _customersFiltered
    /// is compared by reference to tell whether Customers currently holds a filter result.
    /// </summary>
    private ObservableCollection<Customer> _customersLocal = new();
    private ObservableCollection<Customer> _customersFiltered;
    private readonly ICustomersService _customersService;
    private readonly IMessenger _messenger;
    private readonly IDbCustomersService _dbCustomersService;
    private string _filterValue;
    /// <summary>
    /// Maximum number of customers PullToRefresh keeps; zero is reset to 50 there.
    /// </summary>
    private int _loaded = 50;

    private readonly IAlertService _notify;

    public CustomersFindViewModel(IAlertService notify, ICustomersService customersService, IMessenger messenger,
        IDbCustomersService dbCustomersService)
    {
        _notify = notify;
        _customersService = customersService;
        _messenger = messenger;
        _dbCustomersService = dbCustomersService;

        // LoadCustomers is async void, so the constructor returns before the fetch finishes, and
        // errors surface only through the alert in LoadAllCustomers.
        LoadCustomers();

        LoadCustomersCommand = new Command(LoadCustomers);
        GoBackCommand = new Command(GoBack);
        RefreshCommand = new Command(Refresh);

        ReceiveSelectedCustomerMessage();
    }

    public Command<Customer> TapCommand { get; set; }

    public Command LoadCustomersCommand { get; }

    public Command RefreshCommand { get; set; }

    private void ReceiveSelectedCustomerMessage()
    {
        _messenger.Register<SelectedMessagingHandler<Customer>>(this, (_, obj) =>
        {
            // The update is posted to the main thread so bound controls change only there.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                ReceiveSelectedCustomer(obj.Value);
            });
        });
    }
    
    private async void GoBack()
    {
       await Shell.Current.Navigation.PopAsync();
    }
    
    private async void Refresh()
    {
        await LoadAllCustomers();
    }

    private async void LoadCustomers()
    {
        await LoadAllCustomers();
    }

    private async Task LoadAllCustomers()
    {
        // IsRefreshing is cleared on both success and failure; unlike PullToRefresh, this keeps
        // every returned customer and writes nothing to the database.
        IsRefreshing = true;
        try
        {
            var customers = await _customersService.GetCustomers();
            // A new collection no longer equals _customersFiltered, so the next FilterCustomers
            // call takes it as its base list.
            Customers = new ObservableCollection<Customer>(customers);
            IsRefreshing = false;
        }
        catch (Exception e)
        {
            await _notify.ShowAlertAsync("Error", e.Message, "OK");
            IsRefreshing = false;
        }
    }

    private void ReceiveSelectedCustomer(Customer obj)
    {
        SelectedCustomer = obj;
        OnPropertyChanged(nameof(SelectedCustomer));
    }

    public string FilterValue
    {
        get => _filterValue;
        set
        {
            _filterValue = value;
            FilterCustomers(_filterValue);
        }
    }


    private void FilterCustomers(string filterValue)
    {
        // The list last loaded, rather than one this filter made, is the base for filtering, and an
        // empty filter restores that list.
        if (Customers != _customersFiltered) _customersLocal = Customers;

        if (string.IsNullOrWhiteSpace(filterValue))
        {
            Customers = _customersLocal;
            return;
        }

        // Both sides are lower-cased, so the filter "AN" matches a name "Joan".
        var matches =
            _customersLocal.Where(x => x.cust_name.ToLower().Contains(filterValue.ToLower())).ToList();

        Customers = _customersFiltered = new ObservableCollection<Customer>(matches);
    }

    [RelayCommand]
    public async Task PullToRefresh()
    {
        IsRefreshing = true;
        // Emptying the list first clears the view while the fetch runs.
        Customers = new ObservableCollection<Customer>();
        if (_loaded == 0) _loaded = 50;
        IEnumerable<Customer> customers;
        try
        {
            customers = await _customersService.GetCustomers();
        }
        catch (Exception e)
        {
            IsRefreshing = false;
            await _notify.ShowAlertAsync("Error", e.Message, "OK");
            return;
        }
        // With _loaded at 50 and 120 customers returned, only the first 50 are shown and saved.
        var customerListTable = customers.Take(_loaded).ToList();
        Customers = new ObservableCollection<Customer>(customerListTable);
        IsRefreshing = false;

        // An empty result returns before any database call.
        if (!Customers.Any()) return;

        IsRefreshing = true;
        // Only account and name are copied into the database model.
        var data = Customers.Select(customer => new Database.Models.Customer
        {
            CustomerAccount = customer.cust_account,
            CustomerName = customer.cust_name
        }).ToList();


        _dbCustomersService.SaveCustomers(data);

        IsRefreshing = false;
    }
}
