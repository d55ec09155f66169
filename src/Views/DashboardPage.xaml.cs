/*
 * Code-behind that binds the dashboard page to its view model and, on a date pick, stores the
 * date, awaits the view model's date filter and flags refreshing around it.
 */
using MimeTor.Models;
using MimeTor.ViewModels;

namespace MimeTor.Views;

public partial class DashboardPage : ContentPage
{
    private readonly DashboardViewModel _viewModel;

    public DashboardPage(DashboardViewModel viewModel)
    {
        _viewModel = viewModel;
        InitializeComponent();
        BindingContext = viewModel;
    }

    private async void Datepicker_DateSelected(object sender, DateChangedEventArgs e)
    {
        try
        {
            _viewModel.IsRefreshing = true;
            var selectedDate = ((DatePicker)sender)?.Date;
            // A null sender falls back to today's date.
            _viewModel.SalesDate = selectedDate ?? DateTime.Now.Date;
            await (_viewModel?.FilterWithDate());
            if (_viewModel is not null)
                _viewModel.IsRefreshing = false;
        }
        catch (Exception ex)
        {
            // Errors are only logged to the console.
            Console.WriteLine(ex);
        }
    }
}
