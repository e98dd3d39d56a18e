using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>The registration screens the flow asks the user through, one at a time.</summary>
    public interface IRegistrationFlowUserInteraction
    {
        /// <summary>What the registration popup shows; CurrentPage changes with each step.</summary>
        object ViewModel { get; }
        void ShowProgress(string message);
        Task<string> SelectCountry();
        Task<RegistrationRequestData> RequestRegistrationData(string country);
        /// <summary>A code, null for close, or empty for back (the offline screen's meaning).</summary>
        Task<string> RequestActivationCode();
        Task<UserAction> ShowMessage(MessageType type, string message, params UserAction[] buttons);
    }

    /// <summary>Hosts the current registration screen and awaits the user's answer on it.</summary>
    public class RegistrationFlowViewModel : BaseViewModel, IRegistrationFlowUserInteraction
    {
        private readonly IUserInteractionWaitHandler _waitHandler;
        private readonly IUsersDataProvider _usersData;
        private readonly IFileResourceMappingFactory _fileResourceFactory;
        private object _currentPage;

        public RegistrationFlowViewModel(IUserInteractionWaitHandler waitHandler, IUsersDataProvider usersData,
            IFileResourceMappingFactory fileResourceFactory)
        {
            _waitHandler = waitHandler;
            _usersData = usersData;
            _fileResourceFactory = fileResourceFactory;
        }

        public object ViewModel => this;

        public object CurrentPage
        {
            get { return _currentPage; }
            private set
            {
                _currentPage = value;
                OnPropertyChanged("CurrentPage");
            }
        }

        public void ShowProgress(string message)
        {
            CurrentPage = message == null ? new ConnectingToServer() : new LongOperationViewModel(message);
        }

        public Task<string> SelectCountry()
        {
            var page = new RegistrationCountryViewModel(_usersData, _fileResourceFactory);
            CurrentPage = page;
            return _waitHandler.WaitSelectCountry(page);
        }

        public Task<RegistrationRequestData> RequestRegistrationData(string country)
        {
            var page = new RegistrationViewModel(country, _fileResourceFactory);
            CurrentPage = page;
            return _waitHandler.WaitRegistrationInfo(page);
        }

        public Task<string> RequestActivationCode()
        {
            var page = new OfflineRegistrationViewModel(_fileResourceFactory);
            CurrentPage = page;
            return _waitHandler.WaitActivationCode(page);
        }

        public Task<UserAction> ShowMessage(MessageType type, string message, params UserAction[] buttons)
        {
            var page = new MessageViewModel(type, message, buttons);
            CurrentPage = page;
            return _waitHandler.WaitAction(page);
        }
    }

    /// <summary>
    /// The start-up licence check. A stored, decryptable marker with status Registered passes at once.
    /// Otherwise the server is asked (IRegistrator.CheckStatus); when it does not know the installation,
    /// the user registers: country, then the form, then IRegistrator.Register. The marker the server
    /// returns is stored encrypted with the computer signature. Without a Registered marker the check
    /// fails (the application does not start): there is no bypass. An offline activation code is stored
    /// for the host, but it cannot be verified here (its format is unknown), so it does not pass the check.
    /// </summary>
    public class RegistrationService : IRegistrationService
    {
        private readonly IRegistrationServiceHost _host;
        private readonly IApplicationDataProvider _applicationData;
        private readonly IRegistrator _registrator;
        private readonly ICryptographyProvider _cryptography;
        private readonly ISystemInformationProvider _systemInformation;
        private readonly IRegistrationFlowUserInteraction _userInteraction;

        public RegistrationService(IRegistrationServiceHost host, IApplicationDataProvider applicationData,
            IRegistrator registrator, ICryptographyProvider cryptography, ISystemInformationProvider systemInformation,
            IRegistrationFlowUserInteraction userInteraction)
        {
            _host = host;
            _applicationData = applicationData;
            _registrator = registrator;
            _cryptography = cryptography;
            _systemInformation = systemInformation;
            _userInteraction = userInteraction;
        }

        public event EventHandler RegistrationCompleted = (s, e) => { };

        public object ViewModel => _userInteraction.ViewModel;

        public string RegistrationCountry => _applicationData.ReadApplicationSettings()?.CountryId;

        public async Task<bool> CheckRegistrationStatus()
        {
            var signature = _systemInformation.ComputerSignature;
            if (ReadMarker(signature)?.Status == RegistrationStatus.Registered)
            {
                return true;
            }

            _userInteraction.ShowProgress(null);
            var status = await _registrator.CheckStatus(signature, _applicationData.ApplicationID);
            if (status.Status == ResponseStatus.Ok && Store(status, signature))
            {
                return true;
            }

            while (true)
            {
                if (status.Status == ResponseStatus.Error)
                {
                    var action = await _userInteraction.ShowMessage(MessageType.Error, Resources.ServerConnectionError,
                        UserAction.Retry, UserAction.OfflineRegistration, UserAction.Close);
                    if (action == UserAction.Retry)
                    {
                        _userInteraction.ShowProgress(null);
                        status = await _registrator.CheckStatus(signature, _applicationData.ApplicationID);
                        if (status.Status == ResponseStatus.Ok && Store(status, signature))
                        {
                            return true;
                        }
                        continue;
                    }
                    if (action == UserAction.OfflineRegistration)
                    {
                        var code = await _userInteraction.RequestActivationCode();
                        if (!string.IsNullOrEmpty(code))
                        {
                            _host.StoreOfflineRegistrationCode(code);
                        }
                        if (code == null)
                        {
                            return false;
                        }
                        continue;
                    }
                    return false;
                }

                var country = await _userInteraction.SelectCountry();
                if (country == null)
                {
                    return false;
                }
                _applicationData.StoreApplicationSettings(new ApplicationSettings
                {
                    CountryId = country,
                    CultureInfo = System.Globalization.CultureInfo.CurrentCulture
                });

                var data = await _userInteraction.RequestRegistrationData(country);
                if (data == null)
                {
                    return false;
                }
                _userInteraction.ShowProgress(null);
                status = await _registrator.Register(data, signature, _applicationData.ApplicationID);
                if (status.Status == ResponseStatus.Ok && Store(status, signature))
                {
                    return true;
                }
                if (status.Status != ResponseStatus.Error)
                {
                    status = new Response { Status = ResponseStatus.Error };
                }
            }
        }

        private RegistrationMarker ReadMarker(string signature)
        {
            var stored = _host.ReadRegistrationMarker();
            if (string.IsNullOrEmpty(stored))
            {
                return null;
            }
            try
            {
                return JsonConvert.DeserializeObject<RegistrationMarker>(_cryptography.Decrypt(stored, signature));
            }
            catch (Exception)
            {
                // A marker from another computer or a damaged one counts as no registration.
                return null;
            }
        }

        private bool Store(Response response, string signature)
        {
            RegistrationMarker marker;
            try
            {
                marker = JsonConvert.DeserializeObject<RegistrationMarker>(response.RegistrationObject ?? string.Empty);
            }
            catch (JsonException)
            {
                return false;
            }
            if (marker == null || marker.Status != RegistrationStatus.Registered)
            {
                return false;
            }
            _host.StoreRegistrationMarker(_cryptography.Encrypt(JsonConvert.SerializeObject(marker), signature));
            RegistrationCompleted.Invoke(this, EventArgs.Empty);
            return true;
        }
    }
}
