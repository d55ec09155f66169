// Part of a stand-in for Telerik UI for MAUI: the look of a RadDataGrid column's header.
namespace Telerik.Maui.Controls.Compatibility.DataGrid;

/// <summary>The text colour and alignment of a column's header.</summary>
public class DataGridColumnHeaderStyle
{
    public Color? TextColor { get; set; }

    public TextAlignment HorizontalTextAlignment { get; set; } = TextAlignment.Start;

    public TextAlignment VerticalTextAlignment { get; set; } = TextAlignment.Center;
}
