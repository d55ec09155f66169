/*
 * Shows a sales summary for a chosen date. The page binds to the injected ReportsViewModel and
 * seeds SalesDate with the current time. It loads the summary each time it appears and reloads it
 * whenever the date picker changes.
 */
using MimeTor.ViewModels;

namespace MimeTor.Views.Reports;

public partial class SalesSummaryPage : ContentPage
{

    private readonly ReportsViewModel _viewModel;
    
    public SalesSummaryPage(ReportsViewModel viewModel)
	{
		InitializeComponent();
        BindingContext = viewModel;
        _viewModel = viewModel;
        _viewModel.SalesDate = DateTime.Now;

    }
    protected async override void OnAppearing()
    {
        base.OnAppearing();
        try
        {
            // Each appearance waits five seconds before loading.
            await Task.Delay(TimeSpan.FromSeconds(5));
            await _viewModel?.LoadSalesSummary();
        }
        catch (Exception ex)
        {
             // Errors are only written to the console, so the page keeps whatever summary it last
             // showed.
             Console.WriteLine(ex);
        }
    
    }
    async void DatePicker_OnDateSelected(object sender, DateChangedEventArgs e)
    {
        try
        {
            _viewModel.IsRefreshing = true;
            DateTime? dateSelected = (sender as DatePicker)?.Date;
            // Falls back to today at midnight when the sender is not a DatePicker.
            _viewModel.SalesDate = dateSelected ?? DateTime.Now.Date;
            await _viewModel?.LoadSalesSummary();
            _viewModel.IsRefreshing = false;
        }
        catch (Exception ex)
        {
             Console.WriteLine(ex);
        }
    }
}
