/*
 * Publish-subscribe hub. Objects or typed IMessageHandler instances subscribe, and
 * MediatorMessage-derived messages are published, optionally with an exception handler.
 */
using System;

namespace Ixdalin.Utilities
{
    public interface IMediator
    {
        ISubscription Subscribe(object instance);

        ISubscription Subscribe<TMessage>(IMessageHandler<TMessage> instance) where TMessage : MediatorMessage;

        void Publish<TMessage>(TMessage message) where TMessage : MediatorMessage;

        void Publish<TMessage>(TMessage message, Action<Exception> exceptionHandler) where TMessage : MediatorMessage;
    }
}
