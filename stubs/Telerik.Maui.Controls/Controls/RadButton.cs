// Part of a stand-in for Telerik UI for MAUI: RadButton, a MAUI Button.
namespace Telerik.Maui.Controls;

/// <summary>A MAUI <see cref="Button"/>; the app uses only what Button already has.</summary>
public class RadButton : Button
{
}
