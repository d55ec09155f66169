/*
 * Hosts a list of local order summaries whose view model is built from the injected orders service
 * and messenger; items reload each time the page appears, and tapping one hands it to the view
 * model before the page pops itself off the navigation stack.
 */
using CommunityToolkit.Mvvm.Messaging;
using MimeTor.Database.Models;
using MimeTor.Database.Repository.Orders;
using MimeTor.ViewModels;
using Telerik.Maui.Controls.Compatibility.DataControls.ListView;

namespace MimeTor.Views;

public partial class LocalOrdersPage : ContentPage
{
	private readonly LocalOrdersViewModel _viewModel;

	public LocalOrdersPage(IDbCustomerOrdersService ordersService, IMessenger messenger)
	{
		InitializeComponent();
		BindingContext = _viewModel = new LocalOrdersViewModel(ordersService, messenger);
	}

	protected override async void OnAppearing()
	{
		base.OnAppearing();

		// Runs on every appearance, not just the first, so the list is refreshed on each return.
		await _viewModel.LoadItems();
	}
	private async void OnTrendingListViewItemTapped(object sender, ItemTapEventArgs e)
	{
		EntriesSummary.SelectedItem = null;

		// The cast yields null when the tapped item is not an OrderSummary.
		await _viewModel.ViewOrderDetails(e.Item as OrderSummary);
		await Shell.Current.Navigation.PopAsync();
	}
}
