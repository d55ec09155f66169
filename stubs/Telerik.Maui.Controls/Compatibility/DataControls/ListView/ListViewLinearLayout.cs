// Part of a stand-in for Telerik UI for MAUI: RadListView's one-column layout.
namespace Telerik.Maui.Controls.Compatibility.DataControls.ListView;

/// <summary>Rows one under another: each <see cref="ItemLength"/> high, <see cref="VerticalItemSpacing"/> apart.</summary>
public class ListViewLinearLayout
{
    /// <summary>Height of each row; zero or less lets the row take the height it needs.</summary>
    public double ItemLength { get; set; }

    public double VerticalItemSpacing { get; set; }
}
