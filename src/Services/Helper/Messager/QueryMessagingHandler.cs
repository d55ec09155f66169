/*
 * Wraps one value in its own message type, so recipients can subscribe to this kind separately.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace MimeTor.Services.Helper.Messager;

public class QueryMessagingHandler<T> : ValueChangedMessage<T>
{
    public QueryMessagingHandler(T value) : base(value)
    {
    } 
}
