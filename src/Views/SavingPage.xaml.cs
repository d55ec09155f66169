/*
 * Saving page bound to the single CustomerOrderViewModel, so it shows that order's state.
 */
using MimeTor.ViewModels;

namespace MimeTor.Views;

public partial class SavingPage : ContentPage
{
    public SavingPage(CustomerOrderViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
