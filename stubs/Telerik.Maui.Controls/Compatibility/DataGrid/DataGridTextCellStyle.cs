// Part of a stand-in for Telerik UI for MAUI: the look of a RadDataGrid column's cells.
namespace Telerik.Maui.Controls.Compatibility.DataGrid;

/// <summary>The text colour and alignment of a column's cells.</summary>
public class DataGridTextCellStyle
{
    public Color? TextColor { get; set; }

    public TextAlignment HorizontalTextAlignment { get; set; } = TextAlignment.Start;

    public TextAlignment VerticalTextAlignment { get; set; } = TextAlignment.Center;
}
