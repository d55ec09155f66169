/*
 * Lets the user pick stock items from a list and add them with a quantity. Each time the page
 * appears it reuses stored temporary items, with the search cleared, or reloads through the view
 * model when there are none. Tapping an item opens a quantity popup. A positive quantity is sent
 * out as an add message and raises the item count.
 */
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Mvvm.Messaging;
using MimeTor.Database.Repository.Inventories;
using MimeTor.Models;
using MimeTor.Services.Helper;
using MimeTor.Services.Helper.Messager;
using MimeTor.ViewModels;

namespace MimeTor.Views;

public partial class InventoryFindPage : ContentPage
{
    #region Variables
    private readonly IDbInventoryService _dbInventoryService;
    private readonly IMessenger _messenger;
    private readonly InventoryListViewModel _viewModel;
    #endregion

    #region Events
    public InventoryFindPage(InventoryListViewModel viewModel, IMessenger messenger, IDbInventoryService dbInventoryService, int itemsCount = 0)
    {
        _viewModel = viewModel;
        _messenger = messenger;
        _dbInventoryService = dbInventoryService;
        InitializeComponent();
        BindingContext = viewModel;
        _viewModel.ItemsCount = itemsCount;
    }
    protected override async void OnAppearing()
    {
        base.OnAppearing();

        // Marks the list busy before loading; the branch with items clears the flag itself.
        _viewModel.IsRefreshing = true;

        var items = await _dbInventoryService.GetAllItemsTempAsync();

        if (items.Any())
        {
            // The search is cleared so local filtering shows every stored item.
            _viewModel.SearchValue = string.Empty;
            await _viewModel.FilterLocally();
            _viewModel.IsRefreshing = false;
        }
        else
        {
            await _viewModel.PullToRefresh();
        }
    }
    async void ListView_OnItemTapped(object sender, Telerik.Maui.Controls.Compatibility.DataControls.ListView.ItemTapEventArgs e)
    {
        //Reset
        ListView.SelectedItem = null;

        QuantityPage page = new("Save", _messenger, null);
        var result = await Shell.Current.ShowPopupAsync(page);
        // A popup closed without a value gives null, and Convert.ToDecimal(null) is 0, so the
        // check below returns early.
        var enteredQty = Convert.ToDecimal(result);

        if (enteredQty <= 0)
        {
            return;
        }

        _viewModel.EnteredQty = enteredQty;

        StockItem data = (StockItem)e.Item;
        // The quantity goes onto the tapped item so the message carries it.
        data.EnteredQty = enteredQty;

        _messenger.Send(new AddMessagingHandler<StockItem>(data));
        _viewModel.ItemsCount += 1;
    }
    #endregion
}
