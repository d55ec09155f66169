/*
 * Shows a purchases summary from a reports view model. The constructor sets the date to now,
 * OnAppearing loads the summary after a five-second wait, and picking a date reloads it for that
 * date with the refresh flag set during the load. Errors are only written to the console.
 */
using MimeTor.ViewModels;

namespace MimeTor.Views.Reports;

public partial class PurchasesPage : ContentPage
{
	public PurchasesPage(ReportsViewModel viewModel)
	{
		_viewModel = viewModel;
		InitializeComponent();
		BindingContext = viewModel;
 
        // This keeps the time of day, while a picked date falls back to midnight.
        _viewModel.SalesDate = DateTime.Now;

        }

    readonly ReportsViewModel _viewModel;
    protected override async void OnAppearing()
    {
       
        base.OnAppearing();
        try
        {
            await Task.Delay(TimeSpan.FromSeconds(5));
            await _viewModel?.LoadPurchasesSummary();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }
    }
    private async void DatePicker_OnDateSelected(object sender, DateChangedEventArgs e)
    {
        try
        {
            
            // The refresh indicator is cleared after the load; a failed load shows its own alert
            // and clears it too.
            _viewModel.IsRefreshing = true;
            var dt = (sender as DatePicker)?.Date;
            // If the sender is not a DatePicker, today's date at midnight is used.
            _viewModel.SalesDate = dt ?? DateTime.Now.Date;
            await _viewModel?.LoadPurchasesSummary();

            
            
            if (_viewModel != null) 
            _viewModel.IsRefreshing= false;
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
           
        }
    }
}
