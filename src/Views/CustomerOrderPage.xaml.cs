/*
 * Builds a MAUI page from its XAML layout and binds it to the view model passed into the
 * constructor.
 */
using CommunityToolkit.Maui.Views;
using MimeTor.Controls;
using MimeTor.Database.Models;
using MimeTor.Services.Helper;
using MimeTor.ViewModels;
using Microsoft.Maui.Controls;
using Telerik.Maui.Controls;

namespace MimeTor.Views;

public partial class CustomerOrderPage : ContentPage
{
	public CustomerOrderPage(CustomerOrderViewModel viewModel)
	{
		InitializeComponent();
		// Bindings declared in the XAML resolve their paths against this view model.
		BindingContext = viewModel;
	}
}
