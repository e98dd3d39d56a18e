using Microsoft.Extensions.Logging;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Services
{
    /// <summary>
    /// Base class of the business services: holds the logger of the derived service.
    /// </summary>
    /// <typeparam name="T">The derived service type, used as the logger category.</typeparam>
    public abstract class BaseService<T>
    {
        protected BaseService(ILogger<T> logger)
        {
            Logger = logger;
        }

        /// <summary>
        /// Gets the logger of the service.
        /// </summary>
        protected ILogger<T> Logger { get; }
    }
}
