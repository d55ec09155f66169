/*
 * Edits and saves the app's connection profile: the server address, sales app id and the related
 * rep details. The constructor builds the profile from values stored in device preferences.
 * CheckSalesRepId looks up the rep on the server and broadcasts the filled-in profile through the
 * messenger. SaveSettings posts the profile, rewrites preferences from it and quits the app, so
 * the next launch reads the new values. IsRefreshing is raised at the start of each command and
 * lowered on every exit path.
 */
using MimeTor.Models;
using MimeTor.Services.Helper;
using MimeTor.Services.Helper.Messager;
using MimeTor.Services.Profile;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using System.Threading;

namespace MimeTor.ViewModels;

public partial class ProfileViewModel : BaseViewModel
{
    readonly IAlertService _alertService;
    readonly String _baseUrlAddress;
    readonly IProfileService _profileService;
    HttpClient _client;

    public ProfileViewModel()
    {
       // An empty string comes back when nothing is stored yet, for example on first run.
       string baseUrl =  Preferences.Get("url", "");

        _client = new HttpClient();
        _profileService = new ProfileService();
        _alertService = new AlertService();
        // The same collection instance is handed to every profile built here, so the picker keeps
        // its options.
        AppTypes = new ObservableCollection<string>()
        {
            "Ordering",
            "PosSales"
        };
        AppProfile = new TblAppProfile() { 
            AppTypes = AppTypes,
            BaseUri = baseUrl,
            Alias = Preferences.Get("alias",""),
            sales_rep_name = Preferences.Get("salesrep", ""),
            AppType = Preferences.Get("type", ""),
            SalesAppId = Preferences.Get("appId",""),
        };
        _baseUrlAddress = baseUrl;

        //register
        WeakReferenceMessenger.Default.Register<ObjectChangeMessagingHandler<TblAppProfile>>(this, (_, item) => { AppProfile = item.Value;
        });
    }

    /// <summary>
    /// The toolkit generates a command from this method for the view to bind to.
    /// </summary>
    [RelayCommand]
    public async Task CheckSalesRepId()
    {
        try
        {
            IsRefreshing = true;
            // HttpClient only allows BaseAddress to be set before its first request, so each
            // lookup takes a new client on the address typed on screen.
            _client = new HttpClient { BaseAddress = new Uri(AppProfile.BaseUri) };

            TblAppProfile result = await _profileService.GetSalesProfileAsync(AppProfile.SalesAppId,_client);

            // The service signals "not found" with an empty SalesAppId. Refresh is lowered by hand
            // because this return skips the later reset.
            if (result.SalesAppId.Equals("")) { await _alertService.ShowAlertAsync("Not Found", "Sales Rep Cannot be Found", "OK"); IsRefreshing = false; return; }

            // Copies the server fields but keeps the address typed on screen and the local
            // AppTypes list.
            var profile = new TblAppProfile()
            {
                SalesAppId = result.SalesAppId,
                Alias = result.Alias,
                sales_rep_name = result.sales_rep_name,
                AppType = result.AppType,
                ShowDashboard = result.ShowDashboard,
                ShowReports = result.ShowReports,
                IsActive = result.IsActive,
                BaseUri = AppProfile.BaseUri,
                AppTypes = AppTypes
            };
            AppProfile = profile;

            // Recipients registered for this message type get the new profile, and this instance's
            // own handler assigns it back to AppProfile.
            WeakReferenceMessenger.Default.Send(new ObjectChangeMessagingHandler<TblAppProfile>(AppProfile));
            IsRefreshing = false;
        }
        catch (Exception ex)
        {
            IsRefreshing = false;
            await _alertService.ShowAlertAsync("Error", ex.Message, "OK");
        }
    }

    [RelayCommand]
    public async Task SaveSettings()
    {
        IsRefreshing = true;
        try
        {
            if (IsValid())
            {
                // This is the same reference as AppProfile, so the CreatedDate stamp below goes
                // out with the save.
                TblAppProfile profile = AppProfile;
                AppProfile.CreatedDate = DateTime.Now;

                // Reuses the client from a lookup if one set an address; otherwise the profile's
                // address is set here.
                if (_client.BaseAddress == null) {
                    _client.BaseAddress = new Uri(profile.BaseUri);
                }

                ApiResponse response = await _profileService.SaveCreatedProfile(profile,_client);
                if (!response.Success) {
                    await _alertService.ShowAlertAsync("Save Error", response.ErrorMessage, "OK");
                    IsRefreshing = false;
                    return;
                }

                //try clearning and then add
                Preferences.Clear();
                // These keys match the ones the constructor reads, so the saved values load on the
                // next start.
                Preferences.Set("url", profile.BaseUri);
                Preferences.Set("appId", profile.SalesAppId);
                Preferences.Set("salesrep", profile.sales_rep_name);
                Preferences.Set("type", profile.AppType);
                Preferences.Set("alias", profile.Alias);


                // Blocks the calling thread for one second before the alert is shown.
                Thread.Sleep(1000);
                await _alertService.ShowAlertAsync("Save Success", $"Settings successfully added.App will close.", "OK");
                if (Application.Current != null) { Application.Current.Quit(); }
            }

            IsRefreshing = false;
        }
        catch (Exception ex)
        {
            IsRefreshing = false;
            await _alertService.ShowAlertAsync("Error", ex.Message, "OK");
        }
    }

    private bool IsValid()
    {
        // Only null is rejected. An empty BaseUri passes, then new Uri("") throws in SaveSettings
        // and is shown as an Error alert.
        if (AppProfile.BaseUri == null) { _alertService.ShowAlert("Error","Url is not valid","OK");return false; }
        if (AppProfile.SalesAppId == null) { _alertService.ShowAlert("Error", "Sales app id not valid", "OK"); return false; }

        return true;
    }
}
