using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    public enum FileResourceType
    {
        Eula,
        PrivacyStatement,
        DataProtectionNotice
    }

    /// <summary>Finds the file of a legal text for a culture and, optionally, a country.</summary>
    public interface IFileResourceMapping
    {
        FileResourceType Type { get; }
        string GetFileResource(string cultureCode, string country);
    }

    public interface IFileResourceMappingFactory
    {
        IFileResourceMapping Create(FileResourceType type);
    }

    /// <summary>What the user entered before registration (country, stored in the app config).</summary>
    public interface IUsersDataProvider
    {
        string Country { get; }
    }

    /// <summary>Data the registration form hands to the flow.</summary>
    public class RegistrationRequestData
    {
        public string Country { get; set; }
        public string Email { get; set; }
        public bool AgreePrivacyStatement { get; set; }
        public bool AgreeReceiveInformation { get; set; }
    }

    public interface IUserInteractionWaitHandler
    {
        Task<string> WaitSelectCountry(RegistrationCountryViewModel registrationCountryForm);
        Task<UserAction> WaitAction(MessageViewModel messageViewModel);
        Task<RegistrationRequestData> WaitRegistrationInfo(RegistrationViewModel registrationForm);
        Task<string> WaitActivationCode(OfflineRegistrationViewModel registrationForm);
    }
}
