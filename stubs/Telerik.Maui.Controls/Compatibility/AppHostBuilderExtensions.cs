// Part of a stand-in for Telerik UI for MAUI: the start-up hook an app calls once.
using Microsoft.Maui.Hosting;

namespace Telerik.Maui.Controls.Compatibility;

public static class AppHostBuilderExtensions
{
    /// <summary>The controls need no handlers of their own here; they are built on MAUI's.</summary>
    public static MauiAppBuilder UseTelerik(this MauiAppBuilder builder) => builder;
}
