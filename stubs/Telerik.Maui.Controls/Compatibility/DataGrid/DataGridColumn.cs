// Part of a stand-in for Telerik UI for MAUI: what every RadDataGrid column has.
namespace Telerik.Maui.Controls.Compatibility.DataGrid;

/// <summary>
/// A grid column: it shows the <see cref="PropertyName"/> value of each item under
/// <see cref="HeaderText"/>, and its <see cref="AggregateDescriptors"/> in the footer.
/// </summary>
public abstract class DataGridColumn
{
    public string? PropertyName { get; set; }

    public string? HeaderText { get; set; }

    public bool IsVisible { get; set; } = true;

    public bool CanUserSort { get; set; }

    public bool CanUserFilter { get; set; }

    public bool CanUserEdit { get; set; }

    public bool IsResizable { get; set; }

    /// <summary>Width of the column; zero or less shares the free width.</summary>
    public double Width { get; set; }

    public double MinimumWidth { get; set; }

    public DataGridColumnSizeMode SizeMode { get; set; } = DataGridColumnSizeMode.Fixed;

    public DataGridColumnHeaderStyle? HeaderStyle { get; set; }

    public DataGridTextCellStyle? CellContentStyle { get; set; }

    public DataGridColumnFooterStyle? FooterStyle { get; set; }

    public IList<PropertyAggregateDescriptor> AggregateDescriptors { get; } = new List<PropertyAggregateDescriptor>();

    /// <summary>The format a cell's binding gives its value, or null for the value's own text.</summary>
    internal virtual string? CellFormat => null;
}
