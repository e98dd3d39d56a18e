/*
 * Defines the AutoMapper conversions between the domain Person model and the MAP5000 client's user
 * models and enums. The constructor first registers one outbound map, Person to MapUserModelPost,
 * and then the inbound maps that turn MAP5000 enums and models back into domain types. Each
 * MapUserModelPost member is filled by one of the static helpers below. When Access, SmartKey or
 * Passcode is missing, the helpers return an empty string, false, null or a fallback value instead
 * of throwing. The two MapToUserType overloads work as a pair: the Person overload extracts the
 * access type, and the PersonAccessType overload, registered as its own map, converts such a value
 * to UserBasicDataUserType.
 */
using System.Collections.Generic;
using AutoMapper;
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.MAP5000.Client;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using AccessProfile = Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate.AccessProfile;

namespace Ixdalin.VALVOZA.Infrastructure.AutoMapper
{
    /// <summary>
    /// Sealed profile whose configuration all happens in the constructor, so the maps exist as soon
    /// as an instance is added to a mapper configuration.
    /// </summary>
    public sealed class Map5000ClientProfile : Profile
    {
        public Map5000ClientProfile()
        {
            CreateMappings();
            CreateEnumMappings();
        }

        private void CreateMappings()
        {
            // Every member listed here is computed by a helper instead of by AutoMapper's name
            // matching, so the null handling for each member lives in that helper. Members not
            // listed still fall back to AutoMapper's by-name convention.
            CreateMap<Person, MapUserModelPost>()
                .ForMember(dest => dest.FirstName, opt => opt.MapFrom(src => src.Name.FirstName))
                .ForMember(dest => dest.LastName, opt => opt.MapFrom(src => src.Name.LastName))
                .ForMember(dest => dest.Passcode, opt => opt.MapFrom(src => MapToPasscode(src)))
                .ForMember(dest => dest.AccessModel, opt => opt.MapFrom(src => MapToAccessProfileName(src.Access)))
                .ForMember(dest => dest.Active, opt => opt.MapFrom(src => MapToIsActive(src)))
                .ForMember(dest => dest.ActiveFrom, opt => opt.MapFrom(src => MapToActiveFrom(src)))
                .ForMember(dest => dest.ActiveUntil, opt => opt.MapFrom(src => MapToEndAccessEndDate(src.Access)))
                .ForMember(dest => dest.IsOiiUser, opt => opt.MapFrom(src => false))
                .ForMember(dest => dest.IsOiiUserKpUser, opt => opt.MapFrom(src => false))
                .ForMember(dest => dest.Language, opt => opt.MapFrom(src => MapToLanguage(src.Language)))
                .ForMember(dest => dest.PasscodeChangeRequested,
                    opt => opt.MapFrom(src => MapToPasscodeChangedRequest(src)))
                .ForMember(dest => dest.UseExtendedDelay, opt => opt.MapFrom(src => MapToUseExtendedDelay(src)))
                .ForMember(dest => dest.UserType,
                    opt => opt.MapFrom(src => MapToUserType(src)))
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => MapToLoginID(src)))
                .ForMember(dest => dest.SmartkeyModelName, opt => opt.MapFrom(src => MapToSmartKeyModelName(src)))
                .ForMember(dest => dest.SmartkeyAccessType, opt => opt.MapFrom(src => MapToSmartKeyType(src)));
        }

        private void CreateEnumMappings()
        {
            // ConvertUsing replaces the whole conversion for these enum pairs. An inbound value
            // that matches no arm falls back to PINPadOnly, UserStandard or EN respectively.
            CreateMap<MapSmartKeyAccessType, PersonSmartKeyType>()
                .ConvertUsing(src => MapToPersonSmartKeyType(src));
            CreateMap<MapUserType, PersonAccessType>()
                .ConvertUsing(src => MapToPersonAccessType(src));
            CreateMap<MapUserLanguage, PersonLanguage>()
                .ConvertUsing(src => MapToPersonLanguage(src));

            // Only the ID is passed to the constructor. AutoMapper then maps the remaining
            // same-named members onto the constructed object.
            CreateMap<MapSmartkeyModel, SmartKeyProfile>()
                .ConstructUsing(d => new SmartKeyProfile(d.SmartkeyModelID));

            CreateMap<MapAccessModel, AccessProfile>()
                .ConstructUsing(d => new AccessProfile(d.AccessModelID));

            // The key and the nullable value become the two constructor arguments. For example,
            // the pair (10, null) yields new MultiUserRange(10, null).
            CreateMap<KeyValuePair<uint, uint?>, MultiUserRange>()
                .ConstructUsing(x => new MultiUserRange(x.Key, x.Value));

            // Because x is typed PersonAccessType, this call binds to the PersonAccessType
            // overload of MapToUserType, not the Person one.
            CreateMap<PersonAccessType, UserBasicDataUserType>()
                .ConstructUsing(x => MapToUserType(x));
        }

        private static MapSmartKeyAccessType? MapToSmartKeyType(Person person)
        {
            // Returns null when the person has no SmartKey. It also returns null when
            // MapToMapSmartKeyType recognises no type.
            return person.SmartKey != null ? MapToMapSmartKeyType(person.SmartKey.SmartKeyType) : null;
        }

        private static string MapToSmartKeyModelName(Person person)
        {
            // Returns an empty string, not null, when either the SmartKey or its Profile is
            // missing.
            return person.SmartKey?.Profile != null ? person.SmartKey.Profile.Name : string.Empty;
        }

        private static string? MapToLoginID(Person person)
        {
            // Returns null when the person has no Access, so the Id is left null.
            return person.Access?.LoginID;
        }

        private static bool MapToUseExtendedDelay(Person person)
        {
            // The property pattern fails on a null Access, so a person without access data maps to
            // false.
            return person.Access is { IsUseExtendedDelay: true };
        }

        private static bool MapToPasscodeChangedRequest(Person person)
        {
            return person.Access is { IsForcedPasswordChange: true };
        }

        private static string MapToActiveFrom(Person person)
        {
            // Formats the start date as yyyy-MM-dd, which gives a four-digit year and a two-digit
            // month and day joined by hyphens. Returns an empty string when Access is missing.
            return person.Access != null ? person.Access.AccessStartDate.ToString("yyyy-MM-dd") : string.Empty;
        }

        private static bool MapToIsActive(Person person)
        {
            return person.Access is { IsActive: true };
        }

        private static string MapToPasscode(Person person)
        {
            // A missing passcode is sent as an empty string rather than null.
            return person.Passcode != null ? person.Passcode.Value : string.Empty;
        }

        private static string MapToEndAccessEndDate(PersonAccess? personAccess)
        {
            // A missing Access and a missing end date both produce an empty string.
            return personAccess?.AccessEndDate?.ToString("yyyy-MM-dd") ?? string.Empty;
        }

        private static string MapToAccessProfileName(PersonAccess? personAccess)
        {
            // Returns the literal "notset" rather than an empty string when there is no Access or
            // no access profile.
            return personAccess?.AccessProfile != null ? personAccess.AccessProfile.Name : "notset";
        }

        private static UserBasicDataLanguage MapToLanguage(PersonLanguage? personLanguage)
        {
            // PersonLanguage is compared with Equals and checked for null, unlike a plain enum
            // switch. Null, EN and any unlisted language all fall through to EnUS.
            return personLanguage switch
            {
                null => UserBasicDataLanguage.EnUS,
                _ when personLanguage.Equals(PersonLanguage.DE) => UserBasicDataLanguage.DeDE,
                _ when personLanguage.Equals(PersonLanguage.FR) => UserBasicDataLanguage.FrFR,
                _ when personLanguage.Equals(PersonLanguage.NL) => UserBasicDataLanguage.NlNL,
                _ when personLanguage.Equals(PersonLanguage.HU) => UserBasicDataLanguage.HuHU,
                _ when personLanguage.Equals(PersonLanguage.PL) => UserBasicDataLanguage.PlPL,
                _ when personLanguage.Equals(PersonLanguage.IT) => UserBasicDataLanguage.ItIT,
                _ when personLanguage.Equals(PersonLanguage.RU) => UserBasicDataLanguage.RuRU,
                _ when personLanguage.Equals(PersonLanguage.ES) => UserBasicDataLanguage.EsES,
                _ when personLanguage.Equals(PersonLanguage.CZ) => UserBasicDataLanguage.CsCZ,
                _ when personLanguage.Equals(PersonLanguage.PT) => UserBasicDataLanguage.PtPT,
                _ when personLanguage.Equals(PersonLanguage.LV) => UserBasicDataLanguage.LvLV,
                _ when personLanguage.Equals(PersonLanguage.RO) => UserBasicDataLanguage.RoRO,
                _ when personLanguage.Equals(PersonLanguage.LT) => UserBasicDataLanguage.LtLT,
                _ => UserBasicDataLanguage.EnUS
            };
        }

        /// <summary>
        /// Any value other than the three listed falls back to PINPadOnly.
        /// </summary>
        private static PersonSmartKeyType MapToPersonSmartKeyType(MapSmartKeyAccessType type)
        {
            return type switch
            {
                MapSmartKeyAccessType.PINpad => PersonSmartKeyType.PINPadOnly,
                MapSmartKeyAccessType.Token => PersonSmartKeyType.TokenOnly,
                MapSmartKeyAccessType.TokenAndPINpad => PersonSmartKeyType.PINPadAndToken,
                _ => PersonSmartKeyType.PINPadOnly
            };
        }

        /// <summary>
        /// Inverse of MapToPersonSmartKeyType. Null and unrecognised types give null rather than a
        /// default, so SmartkeyAccessType is left null in that case.
        /// </summary>
        private static MapSmartKeyAccessType? MapToMapSmartKeyType(PersonSmartKeyType type)
        {
            return type switch
            {
                null => null,
                _ when type.Equals((PersonSmartKeyType.PINPadOnly)) => MapSmartKeyAccessType.PINpad,
                _ when type.Equals((PersonSmartKeyType.TokenOnly)) => MapSmartKeyAccessType.Token,
                _ when type.Equals((PersonSmartKeyType.PINPadAndToken)) => MapSmartKeyAccessType.TokenAndPINpad,
                _ => null
            };
        }

        /// <summary>
        /// Unknown MAP5000 user types fall back to UserStandard. The OneTimeUse names map to the
        /// domain's OneTime names.
        /// </summary>
        private static PersonAccessType MapToPersonAccessType(MapUserType type)
        {
            return type switch
            {
                MapUserType.InstallerStandard => PersonAccessType.InstallerStandard,
                MapUserType.InstallerOneTimeUse => PersonAccessType.InstallerOneTime,
                MapUserType.InstallerTemporary => PersonAccessType.InstallerTemporary,
                MapUserType.UserStandard => PersonAccessType.UserStandard,
                MapUserType.UserOneTimeUse => PersonAccessType.UserOneTime,
                MapUserType.UserTemporary => PersonAccessType.UserTemporary,
                _ => PersonAccessType.UserStandard
            };
        }

        private static PersonLanguage MapToPersonLanguage(MapUserLanguage type)
        {
            // EnUS has no explicit arm. It reaches EN through the default, as does any unknown
            // language.
            return type switch
            {
                MapUserLanguage.DeDE => PersonLanguage.DE,
                MapUserLanguage.FrFR => PersonLanguage.FR,
                MapUserLanguage.NlNL => PersonLanguage.NL,
                MapUserLanguage.HuHU => PersonLanguage.HU,
                MapUserLanguage.PlPL => PersonLanguage.PL,
                MapUserLanguage.ItIT => PersonLanguage.IT,
                MapUserLanguage.RuRU => PersonLanguage.RU,
                MapUserLanguage.EsES => PersonLanguage.ES,
                MapUserLanguage.CsCZ => PersonLanguage.CZ,
                MapUserLanguage.PtPT => PersonLanguage.PT,
                MapUserLanguage.LvLV => PersonLanguage.LV,
                MapUserLanguage.RoRO => PersonLanguage.RO,
                MapUserLanguage.LtLT => PersonLanguage.LT,
                _ => PersonLanguage.EN
            };
        }

        private static PersonAccessType? MapToUserType(Person person)
        {
            // Returns null when there is no Access. The nullable result is handed to AutoMapper
            // for the UserType member.
            return person.Access != null ? person.Access.AccessType : null;
        }

        private static UserBasicDataUserType MapToUserType(PersonAccessType personAccessType)
        {
            // Null and any unmatched value both become UserStandard. The domain's OneTime values
            // map to the client's OneTimeUse values, for example UserOneTime to UserOneTimeUse.
            return personAccessType switch
            {
                null => UserBasicDataUserType.UserStandard,
                _ when personAccessType.Equals((PersonAccessType.InstallerStandard)) => UserBasicDataUserType
                    .InstallerStandard,
                _ when personAccessType.Equals((PersonAccessType.UserStandard)) => UserBasicDataUserType.UserStandard,
                _ when personAccessType.Equals((PersonAccessType.UserTemporary)) => UserBasicDataUserType.UserTemporary,
                _ when personAccessType.Equals((PersonAccessType.UserOneTime)) => UserBasicDataUserType.UserOneTimeUse,
                _ when personAccessType.Equals((PersonAccessType.InstallerTemporary)) => UserBasicDataUserType
                    .InstallerTemporary,
                _ when personAccessType.Equals((PersonAccessType.InstallerOneTime)) => UserBasicDataUserType
                    .InstallerOneTimeUse,
                _ => UserBasicDataUserType.UserStandard
            };
        }
    }
}
