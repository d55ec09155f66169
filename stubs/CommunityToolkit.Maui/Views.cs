// Stand-in for CommunityToolkit.Maui (not served here): the popup and the call that shows it.
namespace CommunityToolkit.Maui.Views;

/// <summary>
/// A view shown over a page; whoever awaits ShowPopupAsync gets what Close was given.
/// </summary>
public class Popup : ContentView
{
    private readonly TaskCompletionSource<object?> _result = new();

    /// <summary>Raised when a popup is shown, so the host (a finger's stand-in) can reach it.</summary>
    public static event EventHandler? Opened;

    public Color? Color { get; set; }

    public bool CanBeDismissedByTappingOutsideOfPopup { get; set; } = true;

    public void Close(object? result = null) => _result.TrySetResult(result);

    internal Task<object?> Show()
    {
        Opened?.Invoke(this, EventArgs.Empty);
        return _result.Task;
    }
}

public static class PopupExtensions
{
    public static Task<object?> ShowPopupAsync(this Page page, Popup popup)
    {
        popup.Parent = page;
        return popup.Show();
    }
}
