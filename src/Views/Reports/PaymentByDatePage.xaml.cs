using MimeTor.ViewModels;

namespace MimeTor.Views.Reports;

public partial class PaymentByDatePage : ContentPage
{
    private readonly ReportsViewModel _viewModel;
    public PaymentByDatePage(ReportsViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
        _viewModel = viewModel;
        // Seeds the bound DatePicker with the current date so the first load in OnAppearing has a
        // date; SalesDate keeps the time of day, while a date picked later is date-only.
        _viewModel.SalesDate = DateTime.Now;

    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        try
        {
            // Load starts five seconds after the page appears; a failed load shows its own alert.
            await Task.Delay(TimeSpan.FromSeconds(5));
            await _viewModel?.LoadSalesPaymentByDate();

        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }

    async void DatePicker_OnDateSelected(object sender, DateChangedEventArgs e)
    {

        try
        {
            // Busy flag is set before the reload and cleared when it completes; a failed load shows
            // its own alert and completes too.
            _viewModel.IsSalesPaymentDateRefreshing = true;
            _viewModel.SalesDate = ((DatePicker)sender)?.Date ?? DateTime.Now.Date;
          await _viewModel?.LoadSalesPaymentByDate();
            if (_viewModel != null) _viewModel.IsSalesPaymentDateRefreshing = false;

        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }

    }
}
