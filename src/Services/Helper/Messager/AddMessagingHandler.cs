/*
 * Wraps one value in its own message type, so recipients can subscribe to this kind separately.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace MimeTor.Services.Helper.Messager;

public class AddMessagingHandler<T> : ValueChangedMessage<T>
{
    public AddMessagingHandler(T value) : base(value)
    {
    }
}
