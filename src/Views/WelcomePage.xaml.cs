/*
 * Welcome page with no view model; it only loads its XAML.
 */
namespace MimeTor.Views;

public partial class WelcomePage : ContentPage
{
    public WelcomePage()
    {
        InitializeComponent();
    }
}
