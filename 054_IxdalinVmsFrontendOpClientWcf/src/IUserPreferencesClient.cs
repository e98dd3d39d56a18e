using System;
using System.Collections.Generic;
using System.Threading;
using Ixdalin.HostApplication.Api;
using Ixdalin.Vms.Infrastructure.Threading.Async;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Interface for the WCF proxy for the <see cref="UserPreferencesClient"/>.
    /// </summary>
    public interface IUserPreferencesClient
    {
        /// <summary>
        /// Gets the Synchronizer. Keeps track of the progress and finalization of the Synch-thread
        /// Handle to the <see cref="AutoResetEvent"/>.
        /// </summary>
        AutoResetEvent Synchronizer { get; }

        /// <summary>
        /// Reads the Client-Data from the given Filename
        /// </summary>
        /// <param name="userPreferences">The <see cref="UserPreferences"/> to read from the given file name.</param>
        /// <param name="userDataFileName">Name of the user data file.</param>
        /// <param name="allowedTypesForXmlDeserialization">The list of allowed types during XML deserialization, only the listed types and their super classes will be allowed during deserialization.</param>
        bool ReadPreferencesFromFile(string userDataFileName, out UserPreferences userPreferences, IEnumerable<Type> allowedTypesForXmlDeserialization);

        /// <summary>
        /// Fetches the stored preferences of the given user from the server. As with reading from a
        /// file, only the listed types and their base classes may be deserialized, and the bool
        /// result reports success.
        /// </summary>
        bool ReceivePreferencesFromServer(Guid userIdToReceive, out UserPreferences userPreferences, IEnumerable<Type> allowedTypesForXmlDeserialization);

        /// <summary>
        /// Sends User-data to the server.
        /// </summary>
        /// <param name="userIdToSave">The id of the user whose data is saved.</param>
        /// <param name="preferences">The preferences.</param>
        /// <param name="allowedTypesForXmlDeserialization">The list of allowed types during XML deserialization, only the listed types and their super classes will be allowed during deserialization.</param>
        bool SaveUserData(Guid userIdToSave, UserPreferences preferences, IEnumerable<Type> allowedTypesForXmlDeserialization);

        /// <summary>
        /// Starts an asynchronous upload of preference data to the server. The callback and state
        /// follow the usual Begin/End pattern.
        /// </summary>
        IAsyncExecutionResult<bool> BeginSendDataToServer(AsyncCallback callback, object state);

        /// <summary>
        /// Pass the result returned by BeginSendDataToServer to this method to get whether the
        /// upload succeeded.
        /// </summary>
        bool EndSendDataToServer(IAsyncExecutionResult<bool> result);
    }
}
