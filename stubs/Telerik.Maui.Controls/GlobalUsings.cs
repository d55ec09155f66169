// Part of a stand-in for Telerik UI for MAUI: usings shared by every file of the stand-in.
global using System.Collections;
global using System.Collections.Specialized;
global using System.Windows.Input;
global using Microsoft.Maui;
global using Microsoft.Maui.Controls;
global using Microsoft.Maui.Graphics;
