/*
 * Presents the user-preferences API for a multisite setup by sending every call, including
 * Synchronizer, to one single-site client taken from Clients. No state is kept here. Each access
 * picks the client again, so the rule of exactly one client is checked on every call.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Threading;
using Ixdalin.HostApplication.Api;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Infrastructure.Threading.Async;
using WebServiceContracts = Ixdalin.Vms.Shared.WebServices.Contracts.UserPreferences;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    public class UserPreferencesMultisiteClient : MultisiteClientBase<WebServiceContracts.IUserPreferenceService, IUserPreferencesClient>, IUserPreferencesClient
    {
        /// <summary>
        /// Hands back the single-site client's event, so all callers wait on the same object.
        /// </summary>
        public AutoResetEvent Synchronizer => SinglesiteClient.Synchronizer;

        public bool ReadPreferencesFromFile(string userDataFileName, out UserPreferences userPreferences, System.Collections.Generic.IEnumerable<Type> allowedTypesForXmlDeserialization)
        {
            return SinglesiteClient.ReadPreferencesFromFile(userDataFileName, out userPreferences, allowedTypesForXmlDeserialization);
        }

        public bool ReceivePreferencesFromServer(Guid userIdToReceive, out UserPreferences userPreferences, System.Collections.Generic.IEnumerable<Type> allowedTypesForXmlDeserialization)
        {
            return SinglesiteClient.ReceivePreferencesFromServer(userIdToReceive, out userPreferences, allowedTypesForXmlDeserialization);
        }

        public bool SaveUserData(Guid userIdToSave, UserPreferences preferences, System.Collections.Generic.IEnumerable<Type> allowedTypesForXmlDeserialization)
        {
            return SinglesiteClient.SaveUserData(userIdToSave, preferences, allowedTypesForXmlDeserialization);
        }

        public IAsyncExecutionResult<bool> BeginSendDataToServer(AsyncCallback callback, object state)
        {
            return SinglesiteClient.BeginSendDataToServer(callback, state);
        }

        public bool EndSendDataToServer(IAsyncExecutionResult<bool> result)
        {
            return SinglesiteClient.EndSendDataToServer(result);
        }

        /// <summary>
        /// Zero clients throws InvalidOperationException, one client is returned, and two or more
        /// throw ConfigurationErrorsException, because only one server proxy may supply
        /// preferences.
        /// </summary>
        private IUserPreferencesClient SinglesiteClient
        {
            get
            {
                switch (Clients.Count)
                {
                    case 0:
                        throw new InvalidOperationException("UserPreferencesMultisiteClient doesn't have any SingleSiteClient");
                    case 1:
                        return Clients.Values.First();
                    default:
                        throw new ConfigurationErrorsException("Only one server proxy should provide a UserPreferencesClient");
                }
            }
        }
    }
}
