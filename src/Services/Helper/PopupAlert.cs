/*
 * Shows a modal yes/no confirmation for a delete and hands the choice back as the popup's result.
 * The constructor builds both buttons first, so their click handlers are attached before the
 * buttons are placed in the layout. Each handler closes the popup with a boolean, true for Yes and
 * false for No.
 */
using CommunityToolkit.Maui.Views;
using Telerik.Maui.Controls;

namespace MimeTor.Services.Helper;

public sealed class PopupAlert : Popup
{
    public PopupAlert()
    {
        var okButton = new Button
        {
            Text = "Yes",
            BackgroundColor = Color.FromArgb("#BFCAD0"),
            TextColor = Color.FromArgb("#BA0F30"),
            Padding = 10,
            WidthRequest = 100,
            HeightRequest = 35,
            Margin = 5
        };
        okButton.Clicked += OnYesBtnOnClicked;

        // The background takes the popup's Color property as it stands when the constructor runs,
        // so later changes to Color are not applied to this button.
        var cancelButton = new Button
        {
            Text = "No",
            BackgroundColor = Color,
            TextColor = Color.FromArgb("#647C90"),
            Padding = 10,
            WidthRequest = 100,
            HeightRequest = 35,
            Margin = 5
        };
        cancelButton.Clicked += OnNoBtnOnClicked;
        
        // Outside taps do not close the popup, so from within it only the two buttons end it and
        // set the result.
        CanBeDismissedByTappingOutsideOfPopup = false;
        // The buttons built above go into this nested layout by reference: a white card inside a
        // rounded border holds the title, the question, then a horizontal Yes/No row.
        Content = new StackLayout
        {
            Children =
            {
                new RadBorder
                {
                    BorderThickness = 1,
                    CornerRadius = new Thickness(15,5,15,5),
                    Content = new StackLayout
                    {
                        Padding = 10,
                        VerticalOptions = LayoutOptions.Center,
                        BackgroundColor = Color.FromArgb("#fff"),
                        Children =
                        {
                            new Label
                            {
                                Text = "Confirm.",
                                HorizontalOptions =LayoutOptions.Center,
                                VerticalOptions =LayoutOptions.Center,
                                TextColor  = Color.FromArgb("#050A30"),
                                FontSize = 20,
                                Margin = new Thickness(5,5,5,10)
                            },
                            new Label
                            {
                                Text = "Are you sure you want to delete?",
                                HorizontalOptions =LayoutOptions.Center,
                                VerticalOptions =LayoutOptions.Center,
                                TextColor  = Color.FromArgb("#05445E"),
                                FontSize = 18,
                                Margin = new Thickness(5,5,5,15)
                            },
                            new StackLayout
                            {
                                HorizontalOptions = LayoutOptions.Center,
                                VerticalOptions = LayoutOptions.Center,
                                Orientation = StackOrientation.Horizontal,
                                Children =
                                {
                                    okButton,
                                    cancelButton
                                }
                            }
                        }
                    }
                }
            }
        };
    }

    private void OnNoBtnOnClicked(object? o, EventArgs eventArgs)
    {
        // False is the result that stands for declining the delete.
        Close(false);
    }

    private void OnYesBtnOnClicked(object? o, EventArgs eventArgs)
    {
        // True is the result that stands for confirming the delete.
        Close(true);
    }
}
