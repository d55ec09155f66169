using MimeTor.Models;
using MimeTor.Services.Helper;
using System.Net.Http.Json;

namespace MimeTor.Services.Profile;

public class ProfileService : IProfileService
{
    /// <summary>
    /// The device profile saved on the server for this app id.
    /// </summary>
    public async Task<TblAppProfile> GetProfileAsync(string appId, HttpClient client)
    {
        var response = await client.GetAsync($"api/profile/{appId}/v1");
        return await response.Content.ReadFromJsonAsync<TblAppProfile>();
    }

    public async Task<ApiResponse> SaveCreatedProfile(TblAppProfile profile, HttpClient client)
    {
        var response = await client.PostAsJsonAsync("api/profile/insert/v1", profile);
        return await response.Content.ReadFromJsonAsync<ApiResponse>();
    }

    /// <summary>
    /// An unknown app id comes back as a profile with an empty SalesAppId.
    /// </summary>
    public async Task<TblAppProfile> GetSalesProfileAsync(string appId, HttpClient client)
    {
        var response = await client.GetAsync($"api/profile/salesrep/{appId}/v1");
        return await response.Content.ReadFromJsonAsync<TblAppProfile>();
    }
}
