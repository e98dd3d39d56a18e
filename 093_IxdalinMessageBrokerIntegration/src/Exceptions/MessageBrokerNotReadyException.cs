using System;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.MessageBroker.Integration.Exceptions
{
    /// <summary>
    /// The message broker not ready exception.
    /// </summary>
    /// <example>
    /// This sample shows how to throw an instance of <see cref="MessageBrokerNotReadyException"/>.
    /// <code>
    /// throw new MessageBrokerNotReadyException();
    /// </code>
    /// </example>
    [ExcludeFromCodeCoverage]
    public sealed class MessageBrokerNotReadyException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBrokerNotReadyException"/> class.
        /// </summary>
        public MessageBrokerNotReadyException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBrokerNotReadyException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public MessageBrokerNotReadyException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBrokerNotReadyException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="innerException">The inner exception.</param>
        public MessageBrokerNotReadyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
