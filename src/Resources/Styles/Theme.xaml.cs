/*
 * Backs a XAML resource dictionary; constructing it fills the dictionary from its markup.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Telerik.Maui.Controls;
using Microsoft.Maui.Graphics;


namespace MimeTor.Resources.Styles;

public partial class Theme : ResourceDictionary
{
    public Theme()
    {
        // Loads the markup's entries; without this call the dictionary would stay empty.
        InitializeComponent();
    }   
}
