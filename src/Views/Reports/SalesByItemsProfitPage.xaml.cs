/*
 * Loads a sales-by-item profit report through a ReportsViewModel that also serves as the page's
 * binding context. The constructor sets the report date to now, each appearance reloads after a
 * wait, and picking a date reloads the report for that date. Errors are only written to the
 * console.
 */
using MimeTor.ViewModels;

namespace MimeTor.Views.Reports;

public partial class SalesByItemsProfitPage
{
    private readonly ReportsViewModel _viewModel;

    public SalesByItemsProfitPage(ReportsViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
        this._viewModel = viewModel;
        _viewModel.SalesDate = DateTime.Now;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        try
        {
            // The five-second wait runs on every appearance, before the report loads.
            await Task.Delay(TimeSpan.FromSeconds(5));
            await this._viewModel?.SalesByItemsProfitAll();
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
            this._viewModel.IsRefreshing = true;
            var datePicker = (DatePicker)sender;
            var selectedDate = datePicker?.Date;
            // If no picked date is available, the report uses today's date at midnight.
            _viewModel.SalesDate = selectedDate ?? DateTime.Now.Date;
            await this._viewModel?.SalesByItemsProfitAll();
            if(this._viewModel  !=null)
                this._viewModel.IsRefreshing = false;
        }
        catch (Exception exception)
        {
            
            Console.WriteLine(exception);
            // Clears the refresh flag on failure as well, so the refresh indicator does not stay
            // on.
            if(this._viewModel  !=null)
                this._viewModel.IsRefreshing = false;

        }
    }
}
