/*
 * Wraps one value in its own message type, so recipients can subscribe to this kind separately.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace MimeTor.Services.Helper.Messager;

public class SearchMessagingHandler<T> : ValueChangedMessage<T>
{
    public SearchMessagingHandler(T value) : base(value)
    {
    } 
}
