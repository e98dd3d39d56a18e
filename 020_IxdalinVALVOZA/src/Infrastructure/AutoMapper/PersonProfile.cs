using AutoMapper;
using Ixdalin.VALVOZA.Common.Enums;
using Ixdalin.VALVOZA.Common.Models.Persons;
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Models.AccessProfiles;
using Ixdalin.VALVOZA.Models.Persons;
using Ixdalin.VALVOZA.Models.SmartKeyProfiles;

namespace Ixdalin.VALVOZA.Infrastructure.AutoMapper;

/// <summary>
/// Maps persons between the domain and the API models. The access and smart key profiles a
/// request names are looked up by their id, so a person never gets a new profile row.
/// </summary>
public sealed class PersonProfile : Profile
{
    public PersonProfile()
    {
        CreateMap<AccessProfile, AccessProfileModel>();
        CreateMap<SmartKeyProfile, SmartKeyProfileModel>();

        CreateMap<PersonModel, PersonName>()
            .ConvertUsing(src => new PersonName(src.FirstName, src.LastName));
        CreateMap<PersonModel, PersonLanguage>()
            .ConvertUsing(src => ToLanguage(src.Language));
        CreateMap<PersonModel, PersonAccess>()
            .ConvertUsing<PersonAccessConverter>();
        CreateMap<PersonModel, PersonSmartKey>()
            .ConvertUsing<PersonSmartKeyConverter>();

        CreateMap<DeviceAssignment, MapAuthorizationModel>()
            .ForMember(dest => dest.DeviceAssignmentID, opt => opt.MapFrom(src => src.Id))
            .ForMember(dest => dest.IsGroupAssignment, opt => opt.MapFrom(src => src.DeviceGroup != null))
            .ForMember(dest => dest.DeviceOrDeviceGroupID, opt => opt.MapFrom(src => src.DeviceGroup != null ? src.DeviceGroup.Id : src.Device!.Id));

        CreateMap<Person, PersonModel>()
            .ForMember(dest => dest.ACEPersonID, opt => opt.MapFrom(src => src.ACEPersonId))
            .ForMember(dest => dest.ValvozaPersonID, opt => opt.MapFrom(src => src.Id))
            .ForMember(dest => dest.FirstName, opt => opt.MapFrom(src => src.Name.FirstName))
            .ForMember(dest => dest.LastName, opt => opt.MapFrom(src => src.Name.LastName))
            .ForMember(dest => dest.UserType, opt => opt.MapFrom(src => (UserType)src.Access.AccessType.Id))
            .ForMember(dest => dest.IsUsingVALVOZA, opt => opt.Ignore())
            .ForMember(dest => dest.Language, opt => opt.MapFrom(src => src.Language.Name))
            .ForMember(dest => dest.AccessProfile, opt => opt.MapFrom(src => src.Access.AccessProfile))
            .ForMember(dest => dest.MapAuthorizations, opt => opt.MapFrom(src => src.DeviceAssignments.Where(x => !x.Deleted)))
            .ForMember(dest => dest.IsActive, opt => opt.MapFrom(src => src.Access.IsActive))
            .ForMember(dest => dest.IsUseExtendedDelay, opt => opt.MapFrom(src => src.Access.IsUseExtendedDelay))
            .ForMember(dest => dest.ActiveOn, opt => opt.MapFrom(src => (DateTime?)src.Access.AccessStartDate))
            .ForMember(dest => dest.InActiveAfter, opt => opt.MapFrom(src => src.Access.AccessEndDate))
            // The stored passcode is a hash; the API never returns it.
            .ForMember(dest => dest.Passcode, opt => opt.Ignore())
            .ForMember(dest => dest.MapUserID, opt => opt.MapFrom(src => src.Access.LoginID))
            .ForMember(dest => dest.IsForcedPasswordChange, opt => opt.MapFrom(src => src.Access.IsForcedPasswordChange))
            .ForMember(dest => dest.SmartKeyProfile, opt => opt.MapFrom(src => src.SmartKey != null ? src.SmartKey.Profile : null))
            .ForMember(dest => dest.SmartkeyAccessType, opt => opt.MapFrom(src => src.SmartKey != null ? (SmartkeyAccessType?)src.SmartKey.SmartKeyType.Id : null))
            .ForMember(dest => dest.SmartkeyToken, opt => opt.MapFrom(src => src.SmartKey != null ? src.SmartKey.Token : null))
            .ForMember(dest => dest.ConcurrencyToken, opt => opt.MapFrom(src => src.RowVersion))
            .ForMember(dest => dest.IsPasscodeSet, opt => opt.MapFrom(src => src.Passcode != null));

        CreateMap<Person, PersonBasicInformationModel>()
            .ForMember(dest => dest.ACEPersonID, opt => opt.MapFrom(src => src.ACEPersonId))
            .ForMember(dest => dest.ValvozaPersonID, opt => opt.MapFrom(src => src.Id))
            .ForMember(dest => dest.LoginID, opt => opt.MapFrom(src => src.Access.LoginID))
            .ForMember(dest => dest.FirstName, opt => opt.MapFrom(src => src.Name.FirstName))
            .ForMember(dest => dest.LastName, opt => opt.MapFrom(src => src.Name.LastName))
            .ForMember(dest => dest.UserType, opt => opt.MapFrom(src => (UserType)src.Access.AccessType.Id))
            .ForMember(dest => dest.AccessProfile, opt => opt.MapFrom(src => src.Access.AccessProfile))
            .ForMember(dest => dest.IsActive, opt => opt.MapFrom(src => src.Access.IsActive))
            .ForMember(dest => dest.ActiveOn, opt => opt.MapFrom(src => (DateTime?)src.Access.AccessStartDate))
            .ForMember(dest => dest.ConcurrencyToken, opt => opt.MapFrom(src => src.RowVersion));

        // The AMS person is created from the VALVOZA person's name; AMS gives it its id.
        CreateMap<Person, AcePersonModel>()
            .ForMember(dest => dest.Id, opt => opt.Ignore())
            .ForMember(dest => dest.FirstName, opt => opt.MapFrom(src => src.Name.FirstName))
            .ForMember(dest => dest.LastName, opt => opt.MapFrom(src => src.Name.LastName));
    }

    /// <summary>
    /// "de-DE" and "de" both give the German person language; none gives the default.
    /// </summary>
    private static PersonLanguage ToLanguage(string? language) =>
        string.IsNullOrWhiteSpace(language)
            ? PersonLanguage.Default
            : PersonLanguage.FromName(language.Split('-')[0].ToLowerInvariant());

    /// <summary>
    /// Builds the person's access; the access profile is the stored one the model names.
    /// </summary>
    private sealed class PersonAccessConverter(IAccessProfileRepository repository) : ITypeConverter<PersonModel, PersonAccess>
    {
        public PersonAccess Convert(PersonModel source, PersonAccess destination, ResolutionContext context)
        {
            var accessProfile = source.AccessProfile is null
                ? null
                : repository.AllAccessProfiles.FirstOrDefault(x => x.Id == source.AccessProfile.Id);

            return new PersonAccess(
                source.ActiveOn ?? DateTime.UtcNow,
                source.InActiveAfter,
                source.IsActive,
                source.IsForcedPasswordChange,
                source.IsUseExtendedDelay,
                source.MapUserID,
                PersonAccessType.From((int)source.UserType),
                accessProfile);
        }
    }

    /// <summary>
    /// Builds the person's smart key; the smart key profile is the stored one the model names.
    /// </summary>
    private sealed class PersonSmartKeyConverter(ISmartKeyProfileRepository repository) : ITypeConverter<PersonModel, PersonSmartKey>
    {
        public PersonSmartKey Convert(PersonModel source, PersonSmartKey destination, ResolutionContext context)
        {
            var profile = repository.AllSmartKeyProfiles.FirstOrDefault(x => x.Id == source.SmartKeyProfile.Id);
            var type = PersonSmartKeyType.From((int)(source.SmartkeyAccessType ?? SmartkeyAccessType.PINpadOnly));

            return new PersonSmartKey(profile!, type, source.SmartkeyToken);
        }
    }
}
