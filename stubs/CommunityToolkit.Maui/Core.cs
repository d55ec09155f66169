// Stand-in for CommunityToolkit.Maui (not served here): options, converter and builder hook.
using System.Globalization;
using Microsoft.Maui.Controls.Xaml;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Converters")]

namespace CommunityToolkit.Maui.Core
{
    public enum ToastDuration { Short, Long }
}

namespace CommunityToolkit.Maui.Converters
{
    public class InvertedBoolConverter : IValueConverter, IMarkupExtension<IValueConverter>
    {
        public IValueConverter ProvideValue(IServiceProvider serviceProvider) => this;

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => this;

        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => !(bool)value!;

        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => !(bool)value!;
    }
}

namespace CommunityToolkit.Maui
{
    /// <summary>
    /// UseMauiCommunityToolkit returns the builder unchanged here, while the toolkit's version
    /// registers its handlers and services.
    /// </summary>
    public static class AppBuilderExtensions
    {
        /// <summary>The toolkit needs no platform set-up here.</summary>
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
    }
}
