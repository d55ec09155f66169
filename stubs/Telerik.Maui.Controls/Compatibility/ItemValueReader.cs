// Part of a stand-in for Telerik UI for MAUI: reads a named property of a data item.
namespace Telerik.Maui.Controls.Compatibility;

/// <summary>Reads a public instance property, named by a dotted path, of a data item.</summary>
internal static class ItemValueReader
{
    public static object? Read(object? item, string? path)
    {
        if (string.IsNullOrEmpty(path))
            return item;
        foreach (var name in path.Split('.'))
        {
            if (item is null)
                return null;
            item = item.GetType().GetProperty(name)?.GetValue(item);
        }
        return item;
    }
}
