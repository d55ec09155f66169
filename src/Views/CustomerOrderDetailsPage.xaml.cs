/*
 * Shows a page whose XAML bindings resolve against the MainViewModel passed into its constructor.
 */
using MimeTor.ViewModels;

namespace MimeTor.Views;

public partial class CustomerOrderDetailsPage
{
    public CustomerOrderDetailsPage(MainViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;

    }
}
