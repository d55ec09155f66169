// Part of a stand-in for Telerik UI for MAUI: the look of RadListView's rows.
namespace Telerik.Maui.Controls.Compatibility.DataControls.ListView;

/// <summary>Which side of a row its border is drawn on.</summary>
public enum Location
{
    None,
    Top
}

/// <summary>
/// The look of a list row: background, border and the text colour of rows shown without an item
/// template. Its properties are bindable, so XAML can give them theme bindings.
/// </summary>
public class ListViewItemStyle : BindableObject
{
    public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(
        nameof(BackgroundColor), typeof(Color), typeof(ListViewItemStyle), null);

    public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(
        nameof(BorderColor), typeof(Color), typeof(ListViewItemStyle), null);

    public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(
        nameof(BorderWidth), typeof(double), typeof(ListViewItemStyle), 0d);

    public static readonly BindableProperty BorderLocationProperty = BindableProperty.Create(
        nameof(BorderLocation), typeof(Location), typeof(ListViewItemStyle), Location.None);

    public static readonly BindableProperty TextCellTextColorProperty = BindableProperty.Create(
        nameof(TextCellTextColor), typeof(Color), typeof(ListViewItemStyle), null);

    public Color? BackgroundColor
    {
        get => (Color?)GetValue(BackgroundColorProperty);
        set => SetValue(BackgroundColorProperty, value);
    }

    public Color? BorderColor
    {
        get => (Color?)GetValue(BorderColorProperty);
        set => SetValue(BorderColorProperty, value);
    }

    public double BorderWidth
    {
        get => (double)GetValue(BorderWidthProperty);
        set => SetValue(BorderWidthProperty, value);
    }

    public Location BorderLocation
    {
        get => (Location)GetValue(BorderLocationProperty);
        set => SetValue(BorderLocationProperty, value);
    }

    public Color? TextCellTextColor
    {
        get => (Color?)GetValue(TextCellTextColorProperty);
        set => SetValue(TextCellTextColorProperty, value);
    }
}
