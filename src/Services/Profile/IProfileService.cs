/*
 * Declares async operations to fetch an app profile, fetch its sales profile and save a created
 * profile, where each method takes its HttpClient from the caller.
 */
using MimeTor.Models;
using MimeTor.Services.Helper;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;

namespace MimeTor.Services.Profile;

public interface IProfileService
{
    Task<TblAppProfile> GetProfileAsync(string appId, HttpClient client);

    Task<ApiResponse> SaveCreatedProfile(TblAppProfile profile, HttpClient client);

    Task<TblAppProfile> GetSalesProfileAsync(string appId, HttpClient client);
}
