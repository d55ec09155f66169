// Part of a stand-in for Telerik UI for MAUI: a RadDataGrid column of text.
namespace Telerik.Maui.Controls.Compatibility.DataGrid;

/// <summary>A column whose cells show their value's text.</summary>
public class DataGridTextColumn : DataGridColumn
{
}
