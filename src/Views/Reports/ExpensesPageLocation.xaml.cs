/*
 * Code-behind for a reports page that uses one view model as its binding context, starts the sales
 * date at the current time, and reloads the location expense list whenever a date is picked.
 */
using System;
using MimeTor.ViewModels;

namespace MimeTor.Views.Reports;

public partial class ExpensesPageLocation : ContentPage
{
    private readonly ReportsViewModel _viewModel;

    public ExpensesPageLocation(ReportsViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
        _viewModel = viewModel;

        _viewModel.SalesDate = DateTime.Now;
    }

    private async void DatePicker_OnDateSelected(object sender, DateChangedEventArgs e)
    {
        try
        {

            // The refresh flag is raised before the load and cleared once the awaited load
            // finishes.
            _viewModel.IsRefreshing = true;

            var datepicker = sender as DatePicker;

            var selectedDate = datepicker?.Date;
            // If the sender is not a DatePicker, the date falls back to today at midnight.
            _viewModel.SalesDate = selectedDate ?? DateTime.Now.Date;

            await _viewModel?.ExpensesListLocation();

            if (_viewModel != null) _viewModel.IsRefreshing = false;

        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }
    }
}
