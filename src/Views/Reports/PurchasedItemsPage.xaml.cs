/*
 * Shows purchased items for a chosen date: the page binds to a shared reports view model, seeds
 * its sales date with the current time, loads purchases five seconds after appearing, and reloads
 * when the date picker changes, with the refresh flag raised around that reload.
 */
using MimeTor.ViewModels;
using Microsoft.Maui.Controls;
using System;
using System.Threading.Tasks;
namespace MimeTor.Views.Reports;

public partial class PurchasedItemsPage : ContentPage
{
    private readonly ReportsViewModel _viewModel;
    public PurchasedItemsPage(ReportsViewModel viewModel)
    {
        _viewModel = viewModel;
        InitializeComponent();
        BindingContext = viewModel;
        _viewModel.SalesDate = DateTime.Now;
    }
    protected override async void OnAppearing()
    {
        base.OnAppearing();
        try
        {
            // Every appearance waits five seconds before the load starts.
            await Task.Delay(TimeSpan.FromSeconds(5));
            await _viewModel?.LoadPurchasesItems();

        }
        catch (Exception ex)
        {
            // The method is async void, so errors are caught here because no caller can observe
            // them.
            Console.WriteLine(ex);
        }
    }

    private async void DatePicker_OnDateSelected(object sender, DateChangedEventArgs e)
    {
        try
        {
            // Raised before loading so the refresh indicator shows during the reload.
            _viewModel.IsRefreshing = true;
            var dateSelected = ((DatePicker)sender)?.Date;
            // A null date, possible only when sender is null, falls back to today at midnight,
            // unlike the constructor's current time.
            _viewModel.SalesDate = dateSelected ?? DateTime.Now.Date;
            await _viewModel?.LoadPurchasesItems();
            // A failed load shows its own alert and returns, so this runs then too.
            if (_viewModel != null)
            {
                _viewModel.IsRefreshing = false;
            }
            
        }
        catch (Exception exception)
        {
            Console.WriteLine(exception);
        }
    }
}
