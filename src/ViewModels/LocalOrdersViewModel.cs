/*
 * Lists the order drafts stored in the local database. When one is opened, it sends that draft and
 * its lines through the messenger to whichever recipients have registered for them. LoadItems
 * replaces the whole collection each time instead of updating it in place.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Messaging;
using MimeTor.Database.Models;
using MimeTor.Database.Repository.Orders;
using MimeTor.Services.Helper.Messager;

namespace MimeTor.ViewModels;

/// <summary>
/// The order drafts kept on the device.
/// </summary>
public partial class LocalOrdersViewModel : BaseViewModel
{
    private readonly IDbCustomerOrdersService _ordersService;
    private readonly IMessenger _messenger;

    public LocalOrdersViewModel(IDbCustomerOrdersService ordersService, IMessenger messenger)
    {
        _ordersService = ordersService;
        _messenger = messenger;
        AppEntriesSummary = new ObservableCollection<OrderSummary>();
    }

    public async Task LoadItems()
    {
        IsRefreshing = true;
        AppEntriesSummary = new ObservableCollection<OrderSummary>(await _ordersService.GetOrderSummariesAsync());
        IsRefreshing = false;
    }

    /// <summary>
    /// Hands the draft and its lines to the order screen.
    /// </summary>
    public async Task ViewOrderDetails(OrderSummary summary)
    {
        var items = await _ordersService.OrderItems(summary.OrderNumber);
        foreach (var item in items)
        {
            // Both values show up to four decimals with trailing zeros dropped, so Qty 2.5 and
            // SalePrice 120 give "2.5 x 120".
            item.PriceLine = $"{item.Qty:0.####} x {item.SalePrice:0.####}";
        }
        // These are two separate messages. Send delivers synchronously, so recipients handle the
        // summary before the lines are sent.
        _messenger.Send(new ObjectChangeMessagingHandler<OrderSummary>(summary));
        _messenger.Send(new SearchMessagingHandler<ObservableCollection<OrderItems>>(items));
    }
}
