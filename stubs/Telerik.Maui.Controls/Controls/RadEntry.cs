// Part of a stand-in for Telerik UI for MAUI: RadEntry, a MAUI Entry.
namespace Telerik.Maui.Controls;

/// <summary>A MAUI <see cref="Entry"/>; the app uses only what Entry already has.</summary>
public class RadEntry : Entry
{
}
