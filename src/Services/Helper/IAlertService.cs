/*
 * Alerts and confirmations in awaitable and callback forms. A confirmation's result arrives as the
 * task result or as the callback argument, with button labels defaulting to OK, Yes and No.
 */
namespace MimeTor.Services.Helper;
public interface IAlertService
{
    Task ShowAlertAsync(string title, string message, string cancel = "OK");

    Task<bool> ShowConfirmationAsync(string title, string message, string accept = "Yes", string cancel = "No");

    void ShowAlert(string title, string message, string cancel = "OK");

    void ShowConfirmation(string title, string message, Action<bool> callback, string accept = "Yes", string cancel = "No");

}
