/*
 * Shows the orders the server holds for DateSelected and opens one of them in detail. ViewDetails
 * must be called first to remember the tapped order, because ViewDetailsPage reads it.
 * ViewDetailsPage then fetches the full order, copies it into AppId, SelectedCustomer,
 * SelectedOrderItems and EnteredTotal, and pushes a details page bound to this same view model.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using MimeTor.Database.Models;
using MimeTor.Models;
using MimeTor.Services.Helper;
using MimeTor.Services.Orders;
using MimeTor.Views;
using Customer = MimeTor.Models.Customer;

namespace MimeTor.ViewModels;

/// <summary>
/// The orders the server holds for the chosen date, and the details of the one tapped.
/// </summary>
public partial class MainViewModel : BaseViewModel
{
    private readonly ICustomerOrderService _customerOrderService;
    private readonly IAlertService _alertService;
    private TblOrderSalesSummary _selectedOrder;

    public MainViewModel(ICustomerOrderService customerOrderService, IAlertService alertService)
    {
        _customerOrderService = customerOrderService;
        _alertService = alertService;
        OrderSalesSummary = new ObservableCollection<TblOrderSalesSummary>();
        DateSelected = DateTime.Now;
    }

    [RelayCommand]
    public async Task DailyOrders()
    {
        IsRefreshing = true;
        try
        {
            // Only the date part is sent, as yyyy-MM-dd, so the time of day in DateSelected plays
            // no part.
            var orders = await _customerOrderService.GetOrdersByDate(DateSelected.ToString("yyyy-MM-dd"));
            OrderSalesSummary = new ObservableCollection<TblOrderSalesSummary>(orders);
        }
        catch (Exception e)
        {
            await _alertService.ShowAlertAsync("Error", e.Message, "OK");
        }
        // This line is reached both after a successful load and after the error alert.
        IsRefreshing = false;
    }

    [RelayCommand]
    public async Task FilterWithDate()
    {
        await DailyOrders();
    }

    public void ViewDetails(TblOrderSalesSummary order)
    {
        _selectedOrder = order;
    }

    /// <summary>
    /// Reads the chosen order with its lines from the server and opens the details page on it.
    /// </summary>
    public async Task ViewDetailsPage()
    {
        Message = "Loading order...";
        IsRefreshing = true;
        // There is no try block here, so a failed request goes to the caller, and Message and
        // IsRefreshing stay as set above.
        var order = await _customerOrderService.GetOrderDetails(_selectedOrder.OrderNumber);
        AppId = order.OrderNumber;
        SelectedCustomer = new Customer { cust_account = order.CustomerAccount, cust_name = order.CustomerName };
        // Each line total is quantity times price, so 3 x 45.50 gives 136.50. EnteredTotal below
        // takes the server's OrderAmount rather than the sum of these lines.
        SelectedOrderItems = new ObservableCollection<OrderItems>(order.Items.Select(item => new OrderItems
        {
            OrderNumber = item.OrderNumber,
            ItemId = item.itemId,
            ItemName = item.stk_description,
            Qty = item.quantity,
            SalePrice = item.sale_price,
            Unit = item.unit,
            LineTotal = item.quantity * item.sale_price,
            PriceLine = $"{item.quantity:0.####} x {item.sale_price:0.####}"
        }));
        EnteredTotal = order.OrderAmount;
        IsRefreshing = false;
        // The page is given this instance, so it shows the properties set just above.
        await Shell.Current.Navigation.PushAsync(new CustomerOrderDetailsPage(this));
    }
}
