// Part of a stand-in for Telerik UI for MAUI: the gesture that selects a RadListView row.
namespace Telerik.Maui.Controls.Compatibility.DataControls.ListView;

/// <summary>The gesture that selects a row.</summary>
public enum SelectionGesture
{
    Tap
}
