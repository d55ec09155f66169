/*
 * Wraps one value in its own message type; QuantityPage sends it carrying an edited order item.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace MimeTor.Services.Helper.Messager;

public class UpdateMessagingHandler<T> : ValueChangedMessage<T>
{
    public UpdateMessagingHandler(T value) : base(value)
    {
    }
}
