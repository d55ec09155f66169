namespace MimeTor.Views.Reports;

public partial class ProfitLossPage : ContentPage
{
	/// <summary>
	/// Bindings assume a BindingContext supplying TodayDate, DateRequest, PlRefreshCommand and
	/// PlViewModel.
	/// </summary>
	public ProfitLossPage()
	{
		// Must run first; builds the XAML tree before any binding resolves.
		InitializeComponent();
	}

	/// <summary>
	/// Empty handler; the two-way Date binding already updates DateRequest.DateFrom.
	/// </summary>
	private void DatePicker_OnDateSelectedFrom(object sender, DateChangedEventArgs e)
	{
	}
	
	private void DatePicker_OnDateSelectedTo(object sender, DateChangedEventArgs e)
	{
		
	}
}
