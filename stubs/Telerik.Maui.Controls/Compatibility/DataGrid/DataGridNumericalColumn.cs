// Part of a stand-in for Telerik UI for MAUI: a RadDataGrid column of numbers.
namespace Telerik.Maui.Controls.Compatibility.DataGrid;

/// <summary>A column whose cells show their number written with <see cref="CellContentFormat"/>.</summary>
public class DataGridNumericalColumn : DataGridColumn
{
    /// <summary>A composite format, for example <c>{0:#,##0.##}</c>.</summary>
    public string? CellContentFormat { get; set; }

    internal override string? CellFormat => CellContentFormat;
}
