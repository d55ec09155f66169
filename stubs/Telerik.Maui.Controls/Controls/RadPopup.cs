// Part of a stand-in for Telerik UI for MAUI: RadPopup, content shown over the window's page while open.
namespace Telerik.Maui.Controls;

/// <summary>Where the popup's content is placed.</summary>
public enum PlacementMode
{
    Center
}

/// <summary>
/// While <see cref="IsOpen"/> is true, <see cref="Content"/> is shown over the first window's page,
/// on a modal page filled with <see cref="OutsideBackgroundColor"/>. A popup that is not
/// <see cref="IsModal"/> closes when the area outside its content is tapped.
/// </summary>
public class RadPopup : BindableObject
{
    public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(
        nameof(IsOpen), typeof(bool), typeof(RadPopup), false, BindingMode.TwoWay,
        propertyChanged: (b, _, n) => ((RadPopup)b).OnIsOpenChanged((bool)n));

    public static readonly BindableProperty ContentProperty = BindableProperty.Create(
        nameof(Content), typeof(View), typeof(RadPopup), null);

    ContentPage? _host;

    public bool IsOpen
    {
        get => (bool)GetValue(IsOpenProperty);
        set => SetValue(IsOpenProperty, value);
    }

    public View? Content
    {
        get => (View?)GetValue(ContentProperty);
        set => SetValue(ContentProperty, value);
    }

    public PlacementMode Placement { get; set; } = PlacementMode.Center;

    public bool IsModal { get; set; }

    public Color? OutsideBackgroundColor { get; set; }

    void OnIsOpenChanged(bool open)
    {
        var navigation = Application.Current?.Windows.FirstOrDefault()?.Page?.Navigation;
        if (open)
        {
            if (navigation is null || Content is null)
                return;
            _host = BuildHost(Content);
            _ = navigation.PushModalAsync(_host, false);
            return;
        }

        if (_host is null)
            return;
        var host = _host;
        _host = null;
        ((Grid)host.Content).Clear();
        if (navigation is not null && navigation.ModalStack.LastOrDefault() == host)
            _ = navigation.PopModalAsync(false);
    }

    ContentPage BuildHost(View content)
    {
        content.HorizontalOptions = LayoutOptions.Center;
        content.VerticalOptions = LayoutOptions.Center;
        var outside = new Grid { content };
        var tap = new TapGestureRecognizer();
        tap.Tapped += (_, _) =>
        {
            if (!IsModal)
                IsOpen = false;
        };
        outside.GestureRecognizers.Add(tap);
        return new ContentPage { BackgroundColor = OutsideBackgroundColor, Content = outside };
    }
}
