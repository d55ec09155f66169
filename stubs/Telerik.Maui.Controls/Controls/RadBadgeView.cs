// Part of a stand-in for Telerik UI for MAUI: RadBadgeView, content with a text badge over it.
namespace Telerik.Maui.Controls;

/// <summary>
/// Shows its <see cref="ContentView.Content"/> with a badge holding <see cref="BadgeText"/> at its
/// end edge, placed vertically by <see cref="BadgeVerticalPosition"/> and moved by the offsets.
/// </summary>
public class RadBadgeView : ContentView
{
    public static readonly BindableProperty BadgeTextProperty = BindableProperty.Create(
        nameof(BadgeText), typeof(string), typeof(RadBadgeView), null);

    public static readonly BindableProperty BadgeBackgroundColorProperty = BindableProperty.Create(
        nameof(BadgeBackgroundColor), typeof(Color), typeof(RadBadgeView), null);

    /// <summary>The badge's kind; the app binds it, and it does not change what is shown.</summary>
    public static readonly BindableProperty BadgeTypeProperty = BindableProperty.Create(
        nameof(BadgeType), typeof(object), typeof(RadBadgeView), null);

    public static readonly BindableProperty BadgeVerticalPositionProperty = BindableProperty.Create(
        nameof(BadgeVerticalPosition), typeof(LayoutAlignment), typeof(RadBadgeView), LayoutAlignment.Start);

    /// <summary>
    /// The template never reads BadgeVerticalAlignment, so in this stub it changes nothing on
    /// screen. Only BadgeVerticalPosition places the badge here, unlike Telerik, where the
    /// alignment also lines the badge up against the edge that position picks.
    /// </summary>
    public static readonly BindableProperty BadgeVerticalAlignmentProperty = BindableProperty.Create(
        nameof(BadgeVerticalAlignment), typeof(LayoutAlignment), typeof(RadBadgeView), LayoutAlignment.Center);

    public static readonly BindableProperty BadgeOffsetXProperty = BindableProperty.Create(
        nameof(BadgeOffsetX), typeof(double), typeof(RadBadgeView), 0d);

    public static readonly BindableProperty BadgeOffsetYProperty = BindableProperty.Create(
        nameof(BadgeOffsetY), typeof(double), typeof(RadBadgeView), 0d);

    public RadBadgeView()
    {
        ControlTemplate = new ControlTemplate(BuildTemplate);
    }

    public string? BadgeText
    {
        get => (string?)GetValue(BadgeTextProperty);
        set => SetValue(BadgeTextProperty, value);
    }

    public Color? BadgeBackgroundColor
    {
        get => (Color?)GetValue(BadgeBackgroundColorProperty);
        set => SetValue(BadgeBackgroundColorProperty, value);
    }

    public object? BadgeType
    {
        get => GetValue(BadgeTypeProperty);
        set => SetValue(BadgeTypeProperty, value);
    }

    /// <summary>Which edge of the content, top, middle or bottom, the badge sits on.</summary>
    public LayoutAlignment BadgeVerticalPosition
    {
        get => (LayoutAlignment)GetValue(BadgeVerticalPositionProperty);
        set => SetValue(BadgeVerticalPositionProperty, value);
    }

    /// <summary>How the badge lines up with that edge.</summary>
    public LayoutAlignment BadgeVerticalAlignment
    {
        get => (LayoutAlignment)GetValue(BadgeVerticalAlignmentProperty);
        set => SetValue(BadgeVerticalAlignmentProperty, value);
    }

    public double BadgeOffsetX
    {
        get => (double)GetValue(BadgeOffsetXProperty);
        set => SetValue(BadgeOffsetXProperty, value);
    }

    public double BadgeOffsetY
    {
        get => (double)GetValue(BadgeOffsetYProperty);
        set => SetValue(BadgeOffsetYProperty, value);
    }

    object BuildTemplate()
    {
        var text = new Label { Margin = new Thickness(4, 0), HorizontalTextAlignment = TextAlignment.Center };
        text.SetBinding(Label.TextProperty, new Binding(nameof(BadgeText), source: this));

        var badge = new Border { HorizontalOptions = LayoutOptions.End, Content = text };
        badge.SetBinding(BackgroundColorProperty, new Binding(nameof(BadgeBackgroundColor), source: this));
        badge.SetBinding(View.VerticalOptionsProperty, new Binding(nameof(BadgeVerticalPosition), source: this,
            converter: new FuncConverter(v => new LayoutOptions((LayoutAlignment)v!, false))));
        badge.SetBinding(TranslationXProperty, new Binding(nameof(BadgeOffsetX), source: this));
        badge.SetBinding(TranslationYProperty, new Binding(nameof(BadgeOffsetY), source: this));

        return new Grid { new ContentPresenter(), badge };
    }

    sealed class FuncConverter(Func<object?, object?> convert) : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture) => convert(value);

        public object? ConvertBack(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
