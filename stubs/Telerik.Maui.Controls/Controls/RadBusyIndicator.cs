// Part of a stand-in for Telerik UI for MAUI: RadBusyIndicator, content with a busy layer over it.
namespace Telerik.Maui.Controls;

/// <summary>The busy animation's look.</summary>
public enum AnimationType
{
    Animation2,
    Animation3
}

/// <summary>
/// Shows its <see cref="ContentView.Content"/>; while <see cref="IsBusy"/> is true a layer over it
/// shows a running <see cref="ActivityIndicator"/> and <see cref="BusyContent"/>.
/// </summary>
public class RadBusyIndicator : ContentView
{
    public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(
        nameof(IsBusy), typeof(bool), typeof(RadBusyIndicator), false);

    public static readonly BindableProperty BusyContentProperty = BindableProperty.Create(
        nameof(BusyContent), typeof(View), typeof(RadBusyIndicator), null);

    /// <summary>
    /// The template never reads AnimationType, so every value shows the same MAUI
    /// ActivityIndicator. This is unlike Telerik, where the value picks which of its built-in busy
    /// animations is drawn.
    /// </summary>
    public static readonly BindableProperty AnimationTypeProperty = BindableProperty.Create(
        nameof(AnimationType), typeof(AnimationType), typeof(RadBusyIndicator), AnimationType.Animation2);

    public static readonly BindableProperty AnimationContentColorProperty = BindableProperty.Create(
        nameof(AnimationContentColor), typeof(Color), typeof(RadBusyIndicator), null);

    public static readonly BindableProperty AnimationContentWidthRequestProperty = BindableProperty.Create(
        nameof(AnimationContentWidthRequest), typeof(double), typeof(RadBusyIndicator), -1d);

    public static readonly BindableProperty AnimationContentHeightRequestProperty = BindableProperty.Create(
        nameof(AnimationContentHeightRequest), typeof(double), typeof(RadBusyIndicator), -1d);

    public RadBusyIndicator()
    {
        ControlTemplate = new ControlTemplate(BuildTemplate);
    }

    public bool IsBusy
    {
        get => (bool)GetValue(IsBusyProperty);
        set => SetValue(IsBusyProperty, value);
    }

    /// <summary>Shown under the animation while busy.</summary>
    public View? BusyContent
    {
        get => (View?)GetValue(BusyContentProperty);
        set => SetValue(BusyContentProperty, value);
    }

    public AnimationType AnimationType
    {
        get => (AnimationType)GetValue(AnimationTypeProperty);
        set => SetValue(AnimationTypeProperty, value);
    }

    public Color? AnimationContentColor
    {
        get => (Color?)GetValue(AnimationContentColorProperty);
        set => SetValue(AnimationContentColorProperty, value);
    }

    public double AnimationContentWidthRequest
    {
        get => (double)GetValue(AnimationContentWidthRequestProperty);
        set => SetValue(AnimationContentWidthRequestProperty, value);
    }

    public double AnimationContentHeightRequest
    {
        get => (double)GetValue(AnimationContentHeightRequestProperty);
        set => SetValue(AnimationContentHeightRequestProperty, value);
    }

    object BuildTemplate()
    {
        var animation = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center };
        animation.SetBinding(ActivityIndicator.IsRunningProperty, new Binding(nameof(IsBusy), source: this));
        animation.SetBinding(ActivityIndicator.ColorProperty, new Binding(nameof(AnimationContentColor), source: this));
        animation.SetBinding(WidthRequestProperty, new Binding(nameof(AnimationContentWidthRequest), source: this));
        animation.SetBinding(HeightRequestProperty, new Binding(nameof(AnimationContentHeightRequest), source: this));

        var busyContent = new ContentView();
        busyContent.SetBinding(ContentProperty, new Binding(nameof(BusyContent), source: this));

        var busyLayer = new VerticalStackLayout { VerticalOptions = LayoutOptions.Center, Children = { animation, busyContent } };
        busyLayer.SetBinding(IsVisibleProperty, new Binding(nameof(IsBusy), source: this));

        return new Grid { new ContentPresenter(), busyLayer };
    }
}
