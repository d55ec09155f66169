/*
 * Expense report page that shares a ReportsViewModel with its bindings and loads expenses for one
 * date through it. The constructor starts the date at the current time. Appearing waits five
 * seconds and then loads, and picking a date stores it and reloads. Both handlers write exceptions
 * to the console.
 */
using MimeTor.Database;
using MimeTor.Services;
using MimeTor.ViewModels;
using Microsoft.Maui.Controls.Shapes;
using Telerik.Maui.Controls.Compatibility.DataGrid;

namespace MimeTor.Views.Reports;

public partial class ExpensesPage : ContentPage
{
    private readonly ReportsViewModel _viewModel;

    public ExpensesPage(ReportsViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
        _viewModel = viewModel;
        _viewModel.SalesDate = DateTime.Now;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        try
        {
            await Task.Delay(TimeSpan.FromSeconds(5));

            await _viewModel?.ExpensesListAll();
        }
        catch (Exception ex)
        {
            System.Console.WriteLine(ex);
        }
    }

    private async void DatePicker_OnDateSelected(object sender, DateChangedEventArgs e)
    {
        try
        {
            // ExpensesListAll shows its own failure and returns, so the busy indicator clears after
            // a failed load too.
            _viewModel.IsRefreshing = true;
            var selectedDate = ((DatePicker)sender)?.Date;
            // A null sender gives today's date at midnight, unlike the constructor's default,
            // which keeps the time.
            _viewModel.SalesDate = selectedDate ?? DateTime.Now.Date;

            await _viewModel?.ExpensesListAll();

            // Reached only when the load did not throw, so an exception leaves IsRefreshing set.
            if(_viewModel != null)
                _viewModel.IsRefreshing = false;
        }
        catch (Exception ex)
        {
            System.Console.WriteLine(ex);
        }
    }
}
