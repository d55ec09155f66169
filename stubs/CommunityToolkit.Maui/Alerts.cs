// Stand-in for CommunityToolkit.Maui (not served here): toasts and snackbars report their text.
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui.Alerts;

/// <summary>Where toasts and snackbars show their text: the host prints it.</summary>
public static class AlertOutput
{
    public static event EventHandler<string>? Shown;

    internal static Task Show(string text)
    {
        Shown?.Invoke(null, text);
        return Task.CompletedTask;
    }
}

public class Toast
{
    private string _text = "";

    public static Toast Make(string message, ToastDuration duration = ToastDuration.Short, double textSize = 14) =>
        new() { _text = message };

    public Task Show(CancellationToken token = default) => AlertOutput.Show(_text);
}

public class Snackbar
{
    private string _text = "";

    /// <summary>
    /// Action, button text, duration and options are ignored here, so the action never runs; the
    /// toolkit's snackbar shows that button and runs the action when it is tapped.
    /// </summary>
    public static Snackbar Make(string message, Action? action = null, string actionButtonText = "OK",
        TimeSpan? duration = null, SnackbarOptions? visualOptions = null) => new() { _text = message };

    public Task Show(CancellationToken token = default) => AlertOutput.Show(_text);
}

public class SnackbarOptions
{
    public Color? BackgroundColor { get; set; }
    public Color? TextColor { get; set; }
    public CornerRadius CornerRadius { get; set; }
}
