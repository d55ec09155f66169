/*
 * Page for the sales-by-items profit-by-location report; it binds to the given ReportsViewModel
 * and reloads the report whenever a date is picked.
 */
using MimeTor.ViewModels;
using Microsoft.Maui.Controls;
using Telerik.Maui.Controls.Compatibility.DataGrid;

namespace MimeTor.Views.Reports;

public partial class SalesByItemsProfitLocationPage : ContentPage
{
    readonly ReportsViewModel _viewModel;

    public SalesByItemsProfitLocationPage(ReportsViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
        _viewModel = viewModel;
        // Starts the report on the current date and time.
        _viewModel.SalesDate = DateTime.Now;
    }
    
   
    async void DatePicker_OnDateSelected(System.Object sender, Microsoft.Maui.Controls.DateChangedEventArgs e)
    {
        try
        {
            // The busy flag is cleared after success and in the catch, so it ends either way.
            _viewModel.IsRefreshing = true;
            var selectedDate = ((DatePicker)sender)?.Date;
            // Falls back to today at midnight if the sender gives no date.
            _viewModel.SalesDate = selectedDate ?? DateTime.Now.Date;
            await _viewModel?.SalesByItemsProfitByLocation();
            if (_viewModel != null) _viewModel.IsRefreshing = false;
        }
        catch (Exception ex)
        {
            // Errors only go to the console.
            Console.WriteLine(ex);
            if (_viewModel != null) _viewModel.IsRefreshing = false;
        }
    }
}
