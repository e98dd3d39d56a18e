using Ixdalin.Ace.VisitorManagement.Data;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    /// <summary>
    /// Base service
    /// </summary>
    /// <typeparam name="T">Service class</typeparam>
    public class BaseService<T> where T : BaseService<T>
    {
        /// <summary>
        /// Logger
        /// </summary>
        protected readonly ILogger<T> Logger;

        /// <summary>
        /// VMContext
        /// </summary>
        protected readonly VMContext dbContext;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logger">Logger</param>
        /// <param name="dbContext">VMContext</param>
        public BaseService(ILogger<T> logger, VMContext dbContext)
        {
            Logger = logger;
            this.dbContext = dbContext;
        }
    }
}
