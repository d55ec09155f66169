/*
 * Shows a toast message for a short or a long duration.
 */
namespace MimeTor.Services.Helper;
public interface IToastMessage
{
    void ShortToast(string message);
    void LongToast(string message);
}
