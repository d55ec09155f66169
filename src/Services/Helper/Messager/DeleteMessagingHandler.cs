/*
 * Wraps one value in its own message type, so recipients can subscribe to this kind separately.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace MimeTor.Services.Helper.Messager;
public class DeleteMessagingHandler<T> : ValueChangedMessage<T>
{
    public DeleteMessagingHandler(T value) : base(value)
    {
    }
}
