/*
 * Lets the page be built without arguments by loading its declared layout.
 */
namespace MimeTor.Views;

public partial class CustomerOrderPage : ContentPage
{
    public CustomerOrderPage()
    {
        // Builds the elements declared in markup; without this call the page shows nothing.
        InitializeComponent();
    }
}
