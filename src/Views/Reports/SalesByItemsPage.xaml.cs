/*
 * Page that shows the view model's SalesByItemsAll results and shares one ReportsViewModel as its
 * binding context. Appearing triggers a delayed first load, and picking a date reloads for that
 * date.
 */
using MimeTor.ViewModels;
using Microsoft.Maui.Controls.Shapes;
namespace MimeTor.Views.Reports;

public partial class SalesByItemsPage : ContentPage
{
    private readonly ReportsViewModel _viewModel;
    public SalesByItemsPage(ReportsViewModel viewModel)
    {
        
        InitializeComponent();
        BindingContext = viewModel;
        _viewModel = viewModel;
        // This start value keeps the current time of day, while a date taken from the picker below
        // has no time part.
        _viewModel.SalesDate = DateTime.Now;
    }

    protected  override async void OnAppearing()
    {
        base.OnAppearing();
        try
        {
             // The first fetch starts only five seconds after the page appears.
             await Task.Delay(TimeSpan.FromSeconds(5));
             
             await _viewModel?.SalesByItemsAll();
             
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
            _viewModel.IsSalesByItemsAllRefreshing = true;
            var salesDate = ((DatePicker)sender)?.Date;

            // A null sender gives a null date, which falls back to today's date at midnight.
            _viewModel.SalesDate = salesDate ?? DateTime.Now.Date;

            await _viewModel?.SalesByItemsAll();
            
            if (_viewModel != null)
            {
                _viewModel.IsSalesByItemsAllRefreshing = false;

            }
        }
        catch (Exception ex)
        {
           
            // The refreshing flag is cleared on failure too, so it does not stay raised after an
            // error.
            if (_viewModel != null)
            {
                _viewModel.IsSalesByItemsAllRefreshing = false;

            }

            Console.WriteLine(ex);
           
        }
    }

   
}
