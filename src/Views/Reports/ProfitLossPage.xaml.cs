using MimeTor.ViewModels;

namespace MimeTor.Views.Reports;

public partial class ProfitLossPage
{
    private readonly ReportsViewModel _viewModel;

    public ProfitLossPage(ReportsViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
        _viewModel = viewModel;
        // Both bounds start at the current time, including time of day, while picker selections
        // store dates only.
        _viewModel.DateRequest = new Models.DateRequestD
        {
            DateFrom = DateTime.Now,
            DateTo = DateTime.Now
        };
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // Reloads figures on every appearance, so returning to the page shows the current date
        // range's results. The awaited call runs in async void, so an exception thrown by it is
        // not caught here.
        await _viewModel?.PlRefresh()!;
    }

    private void DatePicker_OnDateSelectedFrom(object sender, DateChangedEventArgs e)
    {
        var pDate = ((DatePicker)sender)?.Date;
        // Falls back to today at midnight when no date is available.
        _viewModel.DateRequest.DateFrom = (DateTime)(pDate ?? DateTime.Now.Date);
    }

    private void DatePicker_OnDateSelectedTo(object sender, DateChangedEventArgs e)
    {
        var pDate = ((DatePicker)sender)?.Date;
        _viewModel.DateRequest.DateTo = (DateTime)(pDate ?? DateTime.Now.Date);
    }
}
