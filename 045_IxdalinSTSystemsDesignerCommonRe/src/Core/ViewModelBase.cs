using System.ComponentModel;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>Base of the registration view models: raises PropertyChanged by name.</summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>Kind of message a registration screen shows.</summary>
    public enum MessageType
    {
        Information,
        Warning,
        Error,
        Success
    }

    /// <summary>Buttons a registration message can offer.</summary>
    public enum UserAction
    {
        Ok,
        Cancel,
        Retry,
        Close,
        Back,
        OfflineRegistration
    }

    /// <summary>Registration state known to the application.</summary>
    public enum RegistrationStatus
    {
        UnknownStatus,
        Registered
    }
}
