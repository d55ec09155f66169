// Part of a stand-in for Telerik UI for MAUI: RadBorder, a MAUI Border with Telerik's border properties.
using Microsoft.Maui.Controls.Shapes;

namespace Telerik.Maui.Controls;

/// <summary>
/// A MAUI <see cref="Border"/> whose corners and border are given as Telerik gives them: the corner
/// radius as a <see cref="Thickness"/> (top-left, top-right, bottom-right, bottom-left) and the
/// border width as a <see cref="Thickness"/>.
/// </summary>
public class RadBorder : Border
{
    public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(
        nameof(CornerRadius), typeof(Thickness), typeof(RadBorder), default(Thickness),
        propertyChanged: (b, _, _) => ((RadBorder)b).UpdateShape());

    public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create(
        nameof(BorderThickness), typeof(Thickness), typeof(RadBorder), default(Thickness),
        propertyChanged: (b, _, n) => ((RadBorder)b).StrokeThickness = MaxSide((Thickness)n));

    public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(
        nameof(BorderColor), typeof(Color), typeof(RadBorder), null,
        propertyChanged: (b, _, n) => ((RadBorder)b).Stroke = n is Color c ? new SolidColorBrush(c) : null);

    public RadBorder()
    {
        StrokeThickness = 0;
        UpdateShape();
    }

    public Thickness CornerRadius
    {
        get => (Thickness)GetValue(CornerRadiusProperty);
        set => SetValue(CornerRadiusProperty, value);
    }

    public Thickness BorderThickness
    {
        get => (Thickness)GetValue(BorderThicknessProperty);
        set => SetValue(BorderThicknessProperty, value);
    }

    public Color? BorderColor
    {
        get => (Color?)GetValue(BorderColorProperty);
        set => SetValue(BorderColorProperty, value);
    }

    void UpdateShape()
    {
        var r = CornerRadius;
        StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(r.Left, r.Top, r.Right, r.Bottom) };
    }

    static double MaxSide(Thickness t) => Math.Max(Math.Max(t.Left, t.Top), Math.Max(t.Right, t.Bottom));
}
