// Part of a stand-in for Telerik UI for MAUI: RadCheckBox, a MAUI CheckBox.
namespace Telerik.Maui.Controls;

/// <summary>A MAUI <see cref="CheckBox"/>; the app uses only what CheckBox already has.</summary>
public class RadCheckBox : CheckBox
{
}
