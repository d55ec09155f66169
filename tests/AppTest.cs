extern alias server;
using Microsoft.AspNetCore.Builder;
using PhoneHost;
using BackOfficeData = server::BackOfficeServer.BackOfficeData;
using ServerApp = server::BackOfficeServer.ServerApp;

namespace MimeTor.Tests;

[CollectionDefinition("app", DisableParallelization = true)]
public class AppCollection;

/// <summary>
/// Each test gets a fresh home folder, the server stand-in on a free loopback port with
/// tests/data.json, and the app started through the phone's stand-in.
/// </summary>
[Collection("app")]
public abstract class AppTest : IAsyncLifetime
{
    protected WebApplication Server;

    protected string Url => Server.Urls.First() + "/";

    protected BackOfficeData Data => (BackOfficeData)Server.Services.GetService(typeof(BackOfficeData));

    protected string Home { get; private set; }

    public async Task InitializeAsync()
    {
        Home = Directory.CreateTempSubdirectory("mimetor").FullName;
        Environment.SetEnvironmentVariable("HOME", Home);
        Server = ServerApp.Build(Path.Combine(AppContext.BaseDirectory, "data.json"), "http://127.0.0.1:0");
        await Server.StartAsync();
    }

    public async Task DisposeAsync()
    {
        await Server.StopAsync();
    }

    /// <summary>Starts the app with these preferences saved, as the profile page leaves them.</summary>
    protected void StartWith(string appId, string type)
    {
        Phone.Start();
        Preferences.Set("url", Url);
        Preferences.Set("appId", appId);
        Preferences.Set("type", type);
        Phone.Start();
    }

    /// <summary>Opens a menu of the sales rep's flyout, as the user reaches it after "LET'S START".</summary>
    protected async Task<Page> OpenMenu(string route)
    {
        StartWith("R7", "Ordering");
        Find<Button>(Phone.CurrentPage(), b => b.Text == "LET'S START").SendClicked();
        await Until(() => Phone.CurrentPage() is MimeTor.Views.MainPage);
        await Phone.Shell.GoToAsync("//" + route);
        return Phone.CurrentPage();
    }

    /// <summary>The first view of this type under root that matches, as a finger would find it.</summary>
    protected static T Find<T>(Element root, Func<T, bool> match = null) where T : Element =>
        root.GetVisualTreeDescendants().OfType<T>().First(e => match == null || match(e));

    /// <summary>Waits for the app's background work to show on the screen.</summary>
    protected static async Task Until(Func<bool> condition)
    {
        for (var i = 0; i < 200 && !condition(); i++)
            await Task.Delay(50);
        Assert.True(condition());
    }
}
