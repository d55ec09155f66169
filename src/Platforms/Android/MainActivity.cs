/*
 * Android launcher activity for the MAUI app, started with the splash theme; the listed
 * configuration changes, such as rotation, are handled by the running activity instead of
 * recreating it.
 */
using Android.App;
using Android.Content.PM;
using Microsoft.Maui;

namespace MimeTor.Platforms.Android
{
    [Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
    public class MainActivity : MauiAppCompatActivity
    {
    }
}
