/*
 * Shows per-user sales payments for one date, using the view model as binding context; the report
 * reloads after the page appears and whenever the picked date changes.
 */
using MimeTor.ViewModels;

namespace MimeTor.Views.Reports;

public partial class PaymentByUserPage
{
    private readonly ReportsViewModel? _viewModel;
    public PaymentByUserPage(ReportsViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
        _viewModel = viewModel;
        // Seeds the date before the first load, which reads it.
        _viewModel.SalesDate = DateTime.Now;
    }

    /// <summary>
    /// Exceptions escaping an async void handler would end the app, so the load is wrapped; a
    /// failed load shows its own alert.
    /// </summary>
    protected override async void OnAppearing()
    {
        base.OnAppearing();
        try
        {
            // Every appearance waits five seconds before loading.
            await Task.Delay(TimeSpan.FromSeconds(5));
            await _viewModel?.LoadSalesPaymentByUser();
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }

    private async void DatePicker_OnDateSelected(object sender, DateChangedEventArgs e)
    {
        try
        {
            _viewModel.IsSalesPaymentUserRefreshing = true;
            var selectedDate = (sender as DatePicker)?.Date;
            // Falls back to today at midnight, unlike the constructor's full current time.
            _viewModel.SalesDate = selectedDate ?? DateTime.Now.Date;
            await _viewModel?.LoadSalesPaymentByUser();
            // The refreshing flag clears only after the load finishes.
            if (_viewModel != null) _viewModel.IsSalesPaymentUserRefreshing = false;
        }
        catch (Exception exception)
        {
            Console.WriteLine(exception);
        }
    }
} 
