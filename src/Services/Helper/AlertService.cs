/*
 * Shows alerts and yes/no questions on whichever Shell page is current. The fire-and-forget forms
 * are built on the awaitable ones.
 */
namespace MimeTor.Services.Helper;

/// <summary>
/// Alerts on the current Shell page; the non-awaiting forms do not wait for the answer.
/// </summary>
public class AlertService : IAlertService
{
    public async Task ShowAlertAsync(string title, string message, string cancel = "OK")
    {
        await Shell.Current.DisplayAlert(title, message, cancel);
    }

    public async Task<bool> ShowConfirmationAsync(string title, string message, string accept = "Yes", string cancel = "No")
    {
        return await Shell.Current.DisplayAlert(title, message, accept, cancel);
    }

    public void ShowAlert(string title, string message, string cancel = "OK")
    {
        // The task is discarded, so the caller never sees an exception from the dialog.
        _ = ShowAlertAsync(title, message, cancel);
    }

    public void ShowConfirmation(string title, string message, Action<bool> callback, string accept = "Yes", string cancel = "No")
    {
        // The callback gets true when the accept button is pressed. With OnlyOnRanToCompletion it
        // is skipped if the dialog faults or is cancelled, and since no scheduler is given it may
        // run off the UI thread.
        ShowConfirmationAsync(title, message, accept, cancel).ContinueWith(answer => callback(answer.Result),
            TaskContinuationOptions.OnlyOnRanToCompletion);
    }
}
