// Stand-in for the phone platform: the dispatcher, preferences store and handlers MAUI needs.
using System.Collections.Concurrent;
using System.Text.Json;
using Microsoft.Maui.Controls.Internals;

namespace PhoneHost;

/// <summary>
/// The phone's main thread: one thread that runs the app's work, and what awaits hand back to it,
/// in turn.
/// </summary>
class MainLoop : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    private readonly BlockingCollection<Action> _work = new();
    private readonly Thread _thread;

    public MainLoop()
    {
        _thread = new Thread(() =>
        {
            SetSynchronizationContext(this);
            foreach (var work in _work.GetConsumingEnumerable())
            {
                try
                {
                    work();
                }
                catch (Exception exception)
                {
                    Console.WriteLine($"[crash] {exception}");
                }
            }
        }) { IsBackground = true, Name = "main" };
        _thread.Start();
    }

    public override void Post(SendOrPostCallback callback, object? state) => _work.Add(() => callback(state));

    public bool IsDispatchRequired => Thread.CurrentThread != _thread;

    public bool Dispatch(Action action)
    {
        _work.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    /// <summary>
    /// This always throws here, so any code that asks the dispatcher for a timer fails, whereas a
    /// MAUI dispatcher returns a working timer.
    /// </summary>
    public IDispatcherTimer CreateTimer() => throw new NotSupportedException();

    public IDispatcher GetForCurrentThread() => this;
}

/// <summary>Preferences kept in a JSON file beside the app's database.</summary>
class FilePreferences : IPreferences
{
    private readonly string _file;
    private readonly Dictionary<string, JsonElement> _values;

    public FilePreferences(string file)
    {
        _file = file;
        _values = File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))!
            : new();
    }

    public bool ContainsKey(string key, string? sharedName = null) => _values.ContainsKey(key);

    public void Remove(string key, string? sharedName = null) => Save(() => _values.Remove(key));

    /// <summary>
    /// Every method here ignores sharedName, so all shared names use one store and Clear empties
    /// all of it, whereas MAUI keeps each shared name's values apart.
    /// </summary>
    public void Clear(string? sharedName = null) => Save(_values.Clear);

    public void Set<T>(string key, T value, string? sharedName = null) =>
        Save(() => _values[key] = JsonSerializer.SerializeToElement(value));

    public T Get<T>(string key, T defaultValue, string? sharedName = null) =>
        _values.TryGetValue(key, out var value) ? value.Deserialize<T>()! : defaultValue;

    private void Save(Action change)
    {
        change();
        File.WriteAllText(_file, JsonSerializer.Serialize(_values));
    }
}

class WindowStandIn() : ElementHandler<IWindow, object>(new PropertyMapper<IWindow>())
{
    protected override object CreatePlatformElement() => new();
}

class ViewStandIn() : ViewHandler<IView, object>(new PropertyMapper<IView>())
{
    protected override object CreatePlatformView() => new();
}

/// <summary>The app's services, plus the platform's alert that MAUI looks up by key.</summary>
class PlatformServices(IServiceProvider app, Func<Page, AlertArguments, Task<bool>> alert)
    : IServiceProvider, IKeyedServiceProvider
{
    public object? GetService(Type serviceType) => app.GetService(serviceType);

    public object? GetKeyedService(Type serviceType, object? serviceKey) =>
        Equals(serviceKey, "Microsoft.Maui.Controls.DisplayAlert")
            ? alert
            : ((IKeyedServiceProvider)app).GetKeyedService(serviceType, serviceKey);

    public object GetRequiredKeyedService(Type serviceType, object? serviceKey) =>
        GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No {serviceType}");
}
