/*
 * Wraps one value in its own message type, so recipients can subscribe to this kind separately.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace MimeTor.Services.Helper.Messager;

public class ObjectChangeMessagingHandler<T> : ValueChangedMessage<T>
{
    public ObjectChangeMessagingHandler(T value) : base(value)
    {
    }
    
}
