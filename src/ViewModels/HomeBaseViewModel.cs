/*
 * Handles admin sign-in: it checks that a username and password were entered, looks up a matching
 * Settings row in the local database, then probes a configured server to choose the next page. The
 * probe makes a fresh HttpClient from the "url" preference and GETs a date endpoint with a
 * ten-second timeout. A non-200 status, an exception or an unusable address counts as unreachable.
 * An unreachable server, an empty appId or appId "CP1" leads to ProfilePage; otherwise flyout
 * menus are added and Shell goes to the dashboard or main page depending on Connector.ShowReports.
 */
using System.Net.Http.Json;
using System.Text.Json;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MimeTor.Controls;
using MimeTor.Database.Models;
using MimeTor.Services.Helper;
using MimeTor.Views;

namespace MimeTor.ViewModels;

public partial class HomeBaseViewModel : ObservableObject
{
    [ObservableProperty] private string _username;
    [ObservableProperty] private string _password;
    private readonly IToastMessage _toastMessage;
    /// <summary>
    /// GetServerAsync sends a relative path, so it needs the BaseAddress that FindServerHost sets
    /// on a new client; without one the request throws and the method returns false.
    /// </summary>
    private HttpClient _client;

    public HomeBaseViewModel()
    {
        _toastMessage = DependencyService.Get<IToastMessage>();
        _client = new HttpClient();
        SignIn = "Admin Sign In";
    }

    [ObservableProperty] private string _signIn;
    [ObservableProperty] private bool _isBusy;

    [RelayCommand]
    public async Task Login()
    {
        if (string.IsNullOrWhiteSpace(Username))
        {
            _toastMessage.ShortToast("Username is required!");
            return;
        }

        if (string.IsNullOrWhiteSpace(Password))
        {
            _toastMessage.ShortToast("Password is required!");
            return;
        }

        try
        {
            IsBusy = true;
            SignIn = "Verifying..Wait..";
            // The trimmed inputs are bound to the ? placeholders; no matching row yields null.
            var user = await Connector.GetConnectionAsync().FindWithQueryAsync<Settings>("SELECT * FROM Settings where Admin=? and Pwd=?", Username.Trim(), Password.Trim());
            if (user == null)
            {
                IsBusy = false;
                SignIn = "Admin Sign In";
                await Shell.Current.DisplayAlert("Not Found!.", "Admin User cannot be Selected", "Ok");
                return;
            }

            // An unset preference gives an empty string, which is routed to ProfilePage below.
            var salesAppId = Preferences.Get("appId", "");
            var serverUnreachable = await FindServerHost();
            if (serverUnreachable)
            {
                SignIn = "Admin Sign In";
                IsBusy = false;
                await Shell.Current.Navigation.PushAsync(new ProfilePage());
            }
            else
            {
                SignIn = "Admin Sign In";
                IsBusy = false;
                if (string.IsNullOrWhiteSpace(salesAppId))
                {
                    await Shell.Current.Navigation.PushAsync(new ProfilePage());
                }
                else
                {
                    // String.Equals here is an ordinal, case-sensitive match, so "cp1" does not
                    // take this branch.
                    if (salesAppId.Equals("CP1"))
                    {
                        await Shell.Current.Navigation.PushAsync(new ProfilePage());
                    }
                    else
                    {
                        // Menus are added before navigation so that the target page opens with
                        // them in place.
                        await AppConstant.AddFlyOutMenusDetails();
                        if (Connector.ShowReports)
                        {
                            await Shell.Current.GoToAsync("//DashboardPage");
                        }
                        else
                        {
                            await Shell.Current.GoToAsync("//MainPage");
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            IsBusy = false;
            await Shell.Current.DisplayAlert("Error Occurred!.", e.Message, "Ok");
        }
    }

    // make a request to get the date
    public async Task<bool> GetServerAsync()
    {
        try
        {
            // HttpClient accepts a Timeout change only before it sends its first request.
            _client.Timeout = TimeSpan.FromSeconds(10);
            var httpAddress = "api/admin/date/v1";
            var response = await _client.GetAsync(httpAddress);
            var serverResponse = new ServerResponse
            {
                Data = response.Content,
                ErrorMessage = response.ReasonPhrase,
                StatusCode = (int)response.StatusCode,
            };

            if (serverResponse.StatusCode == 200)
            {
                // The body is parsed as a DateTime and the value is discarded; a body that fails
                // to parse throws into the catch and yields false.
                await response.Content.ReadFromJsonAsync<DateTime>();
                return true;
            }
            else
            {
                return false;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            return false;
        }
    }

    

    private async Task<bool> FindServerHost()
    {
        SignIn = "Connecting...";
        _client = new HttpClient();
        // An unset or malformed address counts as a server that cannot be found.
        if (!Uri.TryCreate(Preferences.Get("url", ""), UriKind.Absolute, out var url)) return true;
        _client.BaseAddress = url;
        // The result is inverted: true means the server did not answer with 200.
        return !await GetServerAsync();
    }
}
