// Part of a stand-in for Telerik UI for MAUI: the data of RadListView's ItemTapped event.
namespace Telerik.Maui.Controls.Compatibility.DataControls.ListView;

/// <summary>The item whose row was tapped.</summary>
public class ItemTapEventArgs(object? item) : EventArgs
{
    public object? Item { get; } = item;
}
