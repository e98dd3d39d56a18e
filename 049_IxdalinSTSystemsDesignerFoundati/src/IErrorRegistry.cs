using System.Runtime.CompilerServices;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Provides an interface to handle errors
    /// </summary>
    public interface IErrorRegistry
    {
        /// <summary>
        /// Gets or sets the logger.
        /// </summary>
        ILogger Log { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IErrorRegistry"/> is paused.
        /// </summary>
        /// <value><c>true</c> if paused; otherwise, <c>false</c>.</value>
        bool IsPaused { get; set; }

        /// <summary>
        /// Registers a new error
        /// </summary>
        /// <param name="id">Error Id</param>
        /// <param name="message">Error Message</param>
        /// <param name="payload">Payload to reference a target object</param>
        /// <param name="type">Severity type of the error (Defaulted to <see cref="ErrorTypes.UnexpectedError"/>)</param>
        /// <param name="context">The fixture context of the error</param>
        /// <param name="methodName">Calling member name</param>
        void Register(object id, string message, object payload = null, ErrorTypes type = ErrorTypes.UnexpectedError, IErrorContext context = null, [CallerMemberName]string methodName = null);

        /// <summary>
        /// Unregister an error
        /// </summary>
        /// <param name="id">Error Id</param>
        void Unregister(object id);

        /// <summary>
        /// Hides an error, so that it will not be visible in the error providers
        /// </summary>
        /// <param name="id">error ID</param>
        void Hide(object id);
    }
}
