// Part of a stand-in for Telerik UI for MAUI: the look of a RadDataGrid column's footer.
namespace Telerik.Maui.Controls.Compatibility.DataGrid;

/// <summary>The border, text colour, font and alignment of a column's footer.</summary>
public class DataGridColumnFooterStyle
{
    public Thickness BorderThickness { get; set; }

    public Color? BorderColor { get; set; }

    public Color? TextColor { get; set; }

    public string? TextFontFamily { get; set; }

    public TextAlignment HorizontalTextAlignment { get; set; } = TextAlignment.Start;

    public TextAlignment VerticalTextAlignment { get; set; } = TextAlignment.Center;
}
