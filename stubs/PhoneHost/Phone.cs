// Stand-in for the phone platform: starts the app as a phone would and plays the user's part.
using System.Collections.Concurrent;
using System.Reflection;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls.Internals;
using MimeTor;

namespace PhoneHost;

public static class Phone
{
    private static readonly ConcurrentQueue<Popup> OpenPopups = new();
    private static readonly SemaphoreSlim PopupOpened = new(0);
    private static readonly MainLoop Main = new();

    static Phone()
    {
        DispatcherProvider.SetCurrent(Main);
        AlertOutput.Shown += (_, text) =>
        {
            Toasts.Add(text);
            Console.WriteLine($"[toast] {text}");
        };
        Popup.Opened += (popup, _) =>
        {
            Console.WriteLine($"[popup] {popup!.GetType().Name}");
            OpenPopups.Enqueue((Popup)popup);
            PopupOpened.Release();
        };
    }

    /// <summary>Every alert shown, as "title: message".</summary>
    public static List<string> Alerts { get; } = new();

    public static List<string> Toasts { get; } = new();

    /// <summary>The user's answer to an alert with two buttons; accept unless told otherwise.</summary>
    public static Func<AlertArguments, bool> Answer { get; set; } = _ => true;

    public static Window Window { get; private set; } = null!;

    public static Shell Shell => (Shell)Window.Page!;

    /// <summary>Runs the user's part on the phone's main thread, where the app's work runs.</summary>
    public static Task Run(Func<Task> body)
    {
        var done = new TaskCompletionSource();
        Main.Post(async _ =>
        {
            try
            {
                await body();
                done.SetResult();
            }
            catch (Exception exception)
            {
                done.SetException(exception);
            }
        }, null);
        return done.Task;
    }

    /// <summary>
    /// Starts the app as the phone does: the user's documents folder holds its database and
    /// preferences.
    /// </summary>
    public static MauiApp Start()
    {
        var documents = Path.Combine(Environment.GetEnvironmentVariable("HOME")!, "Documents");
        Directory.CreateDirectory(documents);
        typeof(Preferences).GetMethod("SetDefault", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, [new FilePreferences(Path.Combine(documents, "preferences.json"))]);
        Alerts.Clear();
        Toasts.Clear();
        // A phone starts the app in a new process: nothing is left registered from the last run.
        WeakReferenceMessenger.Default.Reset();

        var app = MauiProgram.CreateMauiApp();
        var context = new MauiContext(new PlatformServices(app.Services, ShowAlert));
        var application = app.Services.GetRequiredService<IApplication>();
        Window = (Window)application.CreateWindow(null);
        Window.Handler = Handler<WindowStandIn>(context);
        Shell.Handler = Handler<ViewStandIn>(context);
        CurrentPage();
        return app;
    }

    /// <summary>The page the user sees: the top pushed page, else the current menu's page.</summary>
    public static Page CurrentPage()
    {
        var content = Shell.CurrentItem.CurrentItem.CurrentItem;
        var page = (Page)((IShellContentController)content).GetOrCreateContent();
        return Shell.Navigation.NavigationStack.LastOrDefault() ?? page;
    }

    /// <summary>The next popup the app shows, for the user to press its buttons.</summary>
    public static async Task<Popup> NextPopup()
    {
        if (!await PopupOpened.WaitAsync(TimeSpan.FromSeconds(10)))
            throw new TimeoutException("No popup was shown.");
        OpenPopups.TryDequeue(out var popup);
        return popup!;
    }

    /// <summary>The flyout's entries that the user can see.</summary>
    public static IEnumerable<string> FlyoutEntries() =>
        ((IShellController)Shell).GenerateFlyoutGrouping().SelectMany(group => group)
            .Select(item => ((BaseShellItem)item).Title);

    private static Task<bool> ShowAlert(Page page, AlertArguments alert)
    {
        Alerts.Add($"{alert.Title}: {alert.Message}");
        var answer = alert.Accept != null && Answer(alert);
        Console.WriteLine($"[alert] {alert.Title}: {alert.Message} -> {(answer ? alert.Accept : alert.Cancel)}");
        return Task.FromResult(answer);
    }

    private static T Handler<T>(IMauiContext context) where T : IElementHandler, new()
    {
        var handler = new T();
        handler.SetMauiContext(context);
        return handler;
    }
}
