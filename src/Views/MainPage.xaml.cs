using System;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Telerik.Maui.Controls.Compatibility.DataGrid;
using MimeTor.Models;
using MimeTor.ViewModels;

namespace MimeTor.Views;

public partial class MainPage : ContentPage
{
    private readonly MainViewModel _viewModel;

    public MainPage(MainViewModel viewModel)
    {
        _viewModel = viewModel;
        InitializeComponent();
        BindingContext = viewModel;
    }
    
    protected override async void OnAppearing()
    {
        base.OnAppearing();
            
        // Loads only when the list is empty, so returning from the details page keeps the current
        // rows and date filter; the toolbar Refresh and date picker reload explicitly.
        if (!_viewModel.OrderSalesSummary.Any())
        {
            await _viewModel.DailyOrders();
        }
    }
    
    private async void RadDataGrid_OnSelectionChanged(object sender, DataGridSelectionChangedEventArgs e)
    {
        // Clearing the selection lets the same row be tapped again; it raises this handler once
        // more with nothing added, which opens nothing.
        RadDataGrid.DeselectAll();
      
        if (e.AddedItems?.FirstOrDefault() is not TblOrderSalesSummary order)
            return;
        _viewModel?.ViewDetails(order);

        await _viewModel?.ViewDetailsPage();

    }
    
}
