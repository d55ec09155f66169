/*
 * Shows a sales report by items and locations, bound to a shared ReportsViewModel, and reloads
 * that report whenever the user picks a date.
 */
using MimeTor.ViewModels;

namespace MimeTor.Views.Reports;

public partial class SalesByItemsLocationsPage : ContentPage
{
    private readonly ReportsViewModel _viewModel;
    
    public SalesByItemsLocationsPage(ReportsViewModel viewModel)
	{
		InitializeComponent();
		BindingContext = viewModel;
		_viewModel = viewModel;
		_viewModel.SalesDate = DateTime.Now;
	}
	
	private async void DatePicker_OnDateSelected(object? sender, DateChangedEventArgs e)
	{
		try
		{
			// The flag is raised before the awaited load and cleared after it, so it brackets the
			// refresh.
			_viewModel.IsSalesByItemsLocationRefreshing = true;
			var selectedDate = ((DatePicker?)sender)?.Date;
			// Falls back to today's date, without a time part, when no sender is given.
			_viewModel.SalesDate = selectedDate ?? DateTime.Now.Date;
			
			await _viewModel?.LoadSalesByItemsLocation();
			
			if (_viewModel != null)
				_viewModel.IsSalesByItemsLocationRefreshing = false;
		}
		catch (Exception exception)
		{
			Console.WriteLine(exception);
		}
	}
}
