// Part of a stand-in for Telerik UI for MAUI: the data of RadDataGrid's SelectionChanged event.
namespace Telerik.Maui.Controls.Compatibility.DataGrid;

/// <summary>The items that a selection change added to the selection.</summary>
public class DataGridSelectionChangedEventArgs(IEnumerable<object> addedItems) : EventArgs
{
    public IEnumerable<object> AddedItems { get; } = addedItems;
}
