// Part of a stand-in for Telerik UI for MAUI: the enums of RadDataGrid and its columns.
namespace Telerik.Maui.Controls.Compatibility.DataGrid;

/// <summary>What a tap selects.</summary>
public enum DataGridSelectionUnit
{
    Row
}

/// <summary>How the user may edit cells.</summary>
public enum DataGridUserEditMode
{
    None
}

/// <summary>Whether the user may group rows.</summary>
public enum DataGridUserGroupMode
{
    Disabled
}

/// <summary>Which grid lines are drawn.</summary>
public enum GridLinesVisibility
{
    Horizontal,
    Both
}

/// <summary>How a column's width is found: its <c>Width</c>, or a share of the free width.</summary>
public enum DataGridColumnSizeMode
{
    Fixed,
    Stretch
}

/// <summary>What an aggregate descriptor computes over a column's values.</summary>
public enum AggregateFunction
{
    Sum
}
