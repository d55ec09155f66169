/*
 * Inventory page bound to the single InventoryListViewModel. Each time it appears, it either
 * filters the locally cached items or, when none are cached, fetches them from the server.
 */
using MimeTor.Database.Repository.Inventories;
using MimeTor.ViewModels;

namespace MimeTor.Views;

public partial class InventoriesPage : ContentPage
{
    private readonly InventoryListViewModel _viewModel;
    private readonly IDbInventoryService _dbInventoryService;

    public InventoriesPage(InventoryListViewModel viewModel, IDbInventoryService dbInventoryService)
    {
        _viewModel = viewModel;
        _dbInventoryService = dbInventoryService;
        InitializeComponent();
        BindingContext = viewModel;
    }

    /// <summary>
    /// Shows the cached items, or loads them from the server when none are cached.
    /// </summary>
    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // On the cached path the cache is read twice, here and again inside FilterLocally.
        if ((await _dbInventoryService.GetAllItemsTempAsync()).Any())
            await _viewModel.FilterLocally();
        else
            await _viewModel.PullToRefresh();
    }
}
