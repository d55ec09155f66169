  /*
   * Page code-behind whose constructor only builds the controls declared in its XAML markup.
   */
  using MimeTor.ViewModels;


namespace MimeTor.Views
{
    public partial class ProfilePage : ContentPage
    {
		public ProfilePage()
		{
			InitializeComponent();
		}
	}
}
