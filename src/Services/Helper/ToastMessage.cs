/*
 * Shows Community Toolkit toasts with a short or long duration, building a new toast on each call.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;

namespace MimeTor.Services.Helper;

public class ToastMessage : IToastMessage
{
    public void ShortToast(string message) => Toast.Make(message, ToastDuration.Short).Show();

    public void LongToast(string message) => Toast.Make(message, ToastDuration.Long).Show();
}
