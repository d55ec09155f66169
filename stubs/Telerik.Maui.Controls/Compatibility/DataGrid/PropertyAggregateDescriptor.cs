// Part of a stand-in for Telerik UI for MAUI: an aggregate of one property over RadDataGrid's items.
using System.Globalization;

namespace Telerik.Maui.Controls.Compatibility.DataGrid;

/// <summary>
/// Computes <see cref="Function"/> over the <see cref="PropertyName"/> values of the grid's items;
/// the column's footer shows <see cref="Caption"/> followed by the result written with <see cref="Format"/>.
/// </summary>
public class PropertyAggregateDescriptor
{
    public string? PropertyName { get; set; }

    public AggregateFunction Function { get; set; } = AggregateFunction.Sum;

    public string? Caption { get; set; }

    /// <summary>A .NET number format, for example <c>#,##0.##</c>.</summary>
    public string? Format { get; set; }

    internal decimal Compute(IEnumerable items) => Function switch
    {
        AggregateFunction.Sum => items.Cast<object?>()
            .Select(item => ItemValueReader.Read(item, PropertyName))
            .Where(value => value is not null)
            .Sum(value => Convert.ToDecimal(value, CultureInfo.InvariantCulture)),
        _ => throw new NotSupportedException(Function.ToString())
    };

    internal string Describe(IEnumerable items) =>
        Caption + Compute(items).ToString(Format, CultureInfo.CurrentCulture);
}
