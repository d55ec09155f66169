/*
 * Backs the inventory page. Items shows rows from the local cache, filtered by SearchValue, and
 * PullToRefresh replaces that cache with the server's stock list before filtering again. The
 * Search and Refresh commands only call these two methods, and the page chooses between them each
 * time it appears. Because the container holds one instance, Items and SearchValue keep their
 * values between visits.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MimeTor.Database.Repository.Inventories;
using MimeTor.Models;
using MimeTor.Services.Helper;
using MimeTor.Services.Inventory;

namespace MimeTor.ViewModels;

/// <summary>
/// Stock items from the device's cache, refreshed from the server on demand.
/// </summary>
public partial class InventoryListViewModel : BaseViewModel
{
    private readonly IInventoryService _inventoryService;
    private readonly IDbInventoryService _dbInventoryService;
    private readonly IAlertService _alertService;

    [ObservableProperty]
    private ObservableCollection<StockItem> _items = new();

    [ObservableProperty]
    private string _searchValue;

    public InventoryListViewModel(IInventoryService inventoryService, IDbInventoryService dbInventoryService,
        IAlertService alertService)
    {
        _inventoryService = inventoryService;
        _dbInventoryService = dbInventoryService;
        _alertService = alertService;
        GoBackCommand = new Command(async () => await Shell.Current.Navigation.PopAsync());
    }

    [RelayCommand]
    public async Task Search()
    {
        await FilterLocally();
    }

    [RelayCommand]
    public async Task Refresh()
    {
        await PullToRefresh();
    }

    /// <summary>
    /// Shows the cached items whose description holds the search text, in any case.
    /// </summary>
    public async Task FilterLocally()
    {
        var items = await _dbInventoryService.GetAllItemsTempAsync();
        // A blank search keeps every cached row; otherwise "sug" would match "Brown Sugar". Each
        // row is mapped back to a StockItem carrying only the id, code, description, unit and
        // first sale price, so its other fields keep their defaults.
        Items = new ObservableCollection<StockItem>(items
            .Where(x => string.IsNullOrWhiteSpace(SearchValue) ||
                        x.ItemName.Contains(SearchValue, StringComparison.OrdinalIgnoreCase))
            .Select(x => new StockItem
            {
                stock_itemid = x.StockId,
                stk_code = x.StockCode,
                stk_description = x.ItemName,
                uom = x.Uom,
                stk_sale_price_one = x.Price
            }));
    }

    /// <summary>
    /// Reloads the items from the server and replaces the local cache with them.
    /// </summary>
    public async Task PullToRefresh()
    {
        IsRefreshing = true;
        try
        {
            // The cache is cleared only after the server list has arrived, so a failed fetch
            // leaves the old cached items in place.
            var items = await _inventoryService.GetStockItems();
            await _dbInventoryService.RemoveAllItems();
            await _dbInventoryService.SaveItemsTempAsync(items);
            await FilterLocally();
        }
        catch (Exception e)
        {
            // Any exception is shown in an alert, and execution then reaches the line that clears
            // IsRefreshing.
            await _alertService.ShowAlertAsync("Error", e.Message, "OK");
        }
        IsRefreshing = false;
    }
}
