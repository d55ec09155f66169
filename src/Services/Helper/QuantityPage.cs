/*
 * Asks for a quantity in a modal popup and returns the entered text as the popup's result. The
 * caption passed in labels the confirm button and also picks the mode. With the exact caption
 * Update, confirming writes the number into the given order item and sends that item as an update
 * message before closing. Cancel returns null and leaves the item untouched.
 */
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Mvvm.Messaging;
using MimeTor.Database.Models;
using MimeTor.Services.Helper.Messager;
using Telerik.Maui.Controls;

namespace MimeTor.Services.Helper;

public sealed class QuantityPage : Popup
{
    /// <summary>
    /// Serves as both the confirm button's label and the mode switch checked in UpdateQtyValue; a
    /// null caption never matches.
    /// </summary>
    private readonly string? _text;
    private readonly IMessenger _messenger;
    /// <summary>
    /// Changed in place on confirm in Update mode, and the same instance is sent in the message.
    /// </summary>
    private readonly OrderItems _item;

    public QuantityPage(string? text, IMessenger messenger, OrderItems item)
    {
        _text = text;
        _messenger = messenger;
        _item = item;
        Button qtyButton = new()
        {
            Text = text,
            BackgroundColor = Color.FromArgb("#BFCAD0"),
            TextColor = Color.FromArgb("#BA0F30"),
            Padding = 10,
            WidthRequest = 150,
            HeightRequest = 35,
            Margin = 5
        };
        Button cancelButton = new()
        {
            Text = "Cancel",
            BackgroundColor = Color,
            TextColor = Color.FromArgb("#647C90"),
            Padding = 10,
            WidthRequest = 100,
            HeightRequest = 35,
            Margin = 5
        };
        
        // Input is limited to 0 through 1000 and starts at 1, so confirming without editing gives
        // a quantity of 1.
        RadNumericInput qtyTxt = new()
        {
            HorizontalOptions = LayoutOptions.Fill,
            HeightRequest = 50,
            Minimum = 0,
            Maximum = 1000,
            Value = 1,
            Margin = 5
        };

        qtyButton.Clicked += (sender, e) =>
        {
            // The value goes through a string and back to decimal. An empty input gives null,
            // which closes the popup like Cancel.
            UpdateQtyValue(qtyTxt.Value?.ToString());
        };
        cancelButton.Clicked += OnCancelButtonOnClicked;

        // Outside taps are ignored, so only Cancel or the confirm button close the popup from
        // within it.
        CanBeDismissedByTappingOutsideOfPopup = false;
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
                                Text = "Order Quantity",
                                HorizontalOptions =LayoutOptions.Center,
                                VerticalOptions =LayoutOptions.Center,
                                TextColor  = Color.FromArgb("#050A30"),
                                FontSize = 20,
                                Margin = new Thickness(5,5,5,10)
                            },
                            qtyTxt,
                            new StackLayout
                            {
                                HorizontalOptions = LayoutOptions.Center,
                                VerticalOptions = LayoutOptions.Center,
                                Orientation = StackOrientation.Horizontal,
                                Children =
                                {
                                    qtyButton,
                                    cancelButton
                                }
                            }
                        }
                    }
                }
            }
        };
    }

    private void OnCancelButtonOnClicked(object? sender, EventArgs e)
    {
        // Returns null without reading the input or changing the item.
        Close(null);
    }

    private void UpdateQtyValue(string? qtyTxtText)
    {
        // This is an exact, case-sensitive match on the caption. Any other caption, or an empty
        // input, skips the update and only returns the text.
        if (_text == "Update" && qtyTxtText != null)
        {
            // Parsing and the earlier ToString both use the current culture, so the text
            // round-trips; for example, an input of 12 becomes "12" and then 12m.
            _item.Qty = Convert.ToDecimal(qtyTxtText);
            // The message is sent after Qty is set, so receivers get the item with the new
            // quantity.
            _messenger.Send(new UpdateMessagingHandler<OrderItems>(_item));
        }

        // Closes in every mode, returning the text such as "12" rather than the decimal.
        Close(qtyTxtText);
    }
}
