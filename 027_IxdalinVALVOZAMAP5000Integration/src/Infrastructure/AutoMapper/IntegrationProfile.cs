/*
 * Registers AutoMapper maps between the client library's wire types and the integration's Map*
 * models. Client lists and sync IDs are read into integration models, and integration user posts
 * and deletes are turned into client UserModelPost requests. Most maps rename a client property
 * ending in 1 to its plain name. User range data passes through MapToMultiDeviceUserRange into a
 * dictionary, which the last maps expand into a list of MultiUserRangeModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Ixdalin.VALVOZA.MAP5000.Client;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Devices;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Newtonsoft.Json.Linq;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Infrastructure.AutoMapper
{
    public sealed class IntegrationProfile : Profile
    {
        public IntegrationProfile()
        {
            CreateMap<Ixdalin.VALVOZA.MAP5000.Client.UserModelSyncID, MapUserModelSyncIDModel>()
                .ForMember(dest => dest.UserModelSyncID, opt => opt.MapFrom(src => src.UserModelSyncID1));

            // Empty strings are written as null, and members whose source value is null are not
            // mapped, so mapping onto an existing post keeps its current values there. Secrets,
            // credentials, command and extra properties are never set by this map.
            CreateMap<MapUserModelPost, Ixdalin.VALVOZA.MAP5000.Client.UserModelPost>()
                .ForMember(dest => dest.PasscodeChngRqd, opt => opt.MapFrom(src => src.PasscodeChangeRequested))
                .ForMember(dest => dest.SmartkeyAccessType, opt => opt.MapFrom(src => src.SmartkeyAccessType))
                .ForMember(dest => dest.OiiUsername, opt => opt.Ignore())
                .ForMember(dest => dest.OiiPassword, opt => opt.Ignore())
                .ForMember(dest => dest.EncryptedSecrets, opt => opt.Ignore())
                .ForMember(dest => dest.Cmd, opt => opt.Ignore())
                .ForMember(dest => dest.AdditionalProperties, opt => opt.Ignore())
                .AddTransform<string>(s => string.IsNullOrEmpty(s) ? null : s)
                .ForAllMembers(o => o.Condition((source, destination, member) => member != null));

            // The command is fixed to "DELETE" and every user field is ignored, so only
            // destination members not listed here are filled, by name matching from the delete
            // model.
            CreateMap<MapDeleteUserModel, Ixdalin.VALVOZA.MAP5000.Client.UserModelPost>()
                .ForMember(dest => dest.Cmd, opt => opt.MapFrom(src => "DELETE"))
                .ForMember(dest => dest.FirstName, opt => opt.Ignore())
                .ForMember(dest => dest.LastName, opt => opt.Ignore())
                .ForMember(dest => dest.Passcode, opt => opt.Ignore())
                .ForMember(dest => dest.SmartkeyAccessType, opt => opt.Ignore())
                .ForMember(dest => dest.SmartkeyToken, opt => opt.Ignore())
                .ForMember(dest => dest.SmartkeyModelName, opt => opt.Ignore())
                .ForMember(dest => dest.OiiUsername, opt => opt.Ignore())
                .ForMember(dest => dest.OiiPassword, opt => opt.Ignore())
                .ForMember(dest => dest.IsOiiUser, opt => opt.Ignore())
                .ForMember(dest => dest.IsOiiUserKpUser, opt => opt.Ignore())
                .ForMember(dest => dest.UseExtendedDelay, opt => opt.Ignore())
                .ForMember(dest => dest.EncryptedSecrets, opt => opt.Ignore())
                .ForMember(dest => dest.UserType, opt => opt.Ignore())
                .ForMember(dest => dest.AccessModel, opt => opt.Ignore())
                .ForMember(dest => dest.Active, opt => opt.Ignore())
                .ForMember(dest => dest.ActiveFrom, opt => opt.Ignore())
                .ForMember(dest => dest.ActiveUntil, opt => opt.Ignore())
                .ForMember(dest => dest.Language, opt => opt.Ignore())
                .ForMember(dest => dest.PasscodeChngRqd, opt => opt.Ignore())
                .ForMember(dest => dest.AdditionalProperties, opt => opt.Ignore());

            CreateMap<SynchronizationIDs, MapSynchronizationIDsModel>()
                .ForMember(dest => dest.UserModelSyncID, opt => opt.MapFrom(src => src.UserModelSyncID1));

            // Users are keyed by Id, so two list entries with the same Id make ToDictionary throw.
            CreateMap<UserModelList, MapUserModelList>()
                .ForMember(dest => dest.UserModelSyncID, opt => opt.MapFrom(src => src.UserModelSyncID1))
                .ForMember(dest => dest.Users, opt => opt.MapFrom(src => src.List.ToDictionary(x => x.Id, x => x)));

            CreateMap<List24, MapUserModelListModel>();

            // Self-map used to merge one model onto another: null members are skipped and empty
            // strings become null, so a partial model only overwrites the fields it actually
            // carries.
            CreateMap<MapUserModelListModel, MapUserModelListModel>()
                .AddTransform<string>(s => string.IsNullOrEmpty(s) ? null : s)
                .ForAllMembers(o => o.Condition((source, destination, member) => member != null));

            // PasscodeChngRqd is ignored, so the list model keeps its existing value for it.
            CreateMap<MapUserModelPost, MapUserModelListModel>()
                .ForMember(dest => dest.PasscodeChngRqd, opt => opt.Ignore())
                ;

            CreateMap<AccessModelList, MapAccessModelList>()
                .ForMember(dest => dest.AccessModelSyncID, opt => opt.MapFrom(src => src.AccessModelSyncID1))
                .ForMember(dest => dest.List, opt => opt.MapFrom(src => src.List));

            CreateMap<List30, MapAccessModel>()
                .ForMember(dest => dest.AccessModelID, opt => opt.MapFrom(src => src.AccessModelID1));

            CreateMap<SmartkeyModelList, MapSmartkeyModelList>()
                .ForMember(dest => dest.SmartkeyModelSyncID, opt => opt.MapFrom(src => src.SmartkeyModelSyncID1))
                .ForMember(dest => dest.List, opt => opt.MapFrom(src => src.List));

            CreateMap<List31, MapSmartkeyModel>()
                .ForMember(dest => dest.SmartkeyModelID, opt => opt.MapFrom(src => src.SmartkeyModelID1));

            // The raw mixed user ID collection is converted by the helper below into start/end
            // pairs.
            CreateMap<Mumusergroup_mixarray, MapMultiDeviceUserRange>()
                .ForMember(dest => dest.UserIds, opt => opt.MapFrom(src => MapToMultiDeviceUserRange(src.UserIds)))
                .ForMember(dest => dest.MultiDeviceUserRangeSyncID, opt => opt.MapFrom(src => src.MumusergroupSyncID1));

            CreateMap<Desc, DeviceInfo>()
                .ForMember(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.Udn))
                .ForMember(dest => dest.Thumbprint, opt => opt.MapFrom(src => src.Thumbprint));

            // The whole list is built in ConstructUsing from UserIds, each pair going through the
            // KeyValuePair map below; ignoring all members stops AutoMapper from trying to fill
            // the list's own properties afterwards.
            CreateMap<MapMultiDeviceUserRange, List<MultiUserRangeModel>>()
                .ConstructUsing((src, context) =>
                    src.UserIds.Select(x => context.Mapper.Map<MultiUserRangeModel>(x)).ToList())
                .ForAllMembers(dest => dest.Ignore());

            // The key becomes the first user ID and the value the range end, or null for a single
            // user.
            CreateMap<KeyValuePair<uint, uint?>, MultiUserRangeModel>()
                .ConstructUsing(d => new MultiUserRangeModel(d.Key, d.Value));

            // Id is ignored so the target keeps its own Id.
            CreateMap<UserModel, MapUserModelListModel>()
                .ForMember(dest => dest.Id, opt => opt.Ignore());
        }

        /// <summary>
        /// Each entry is either a JArray of start and end or a plain number; for example 5 and [10,
        /// 20] give {5: null, 10: 20}. A repeated start ID makes Add throw, and values that don't
        /// fit a uint make Convert throw.
        /// </summary>
        private static Dictionary<uint, uint?> MapToMultiDeviceUserRange(ICollection<object> userIds)
        {
            var dictionary = new Dictionary<uint, uint?>();

            foreach (var userId in userIds)
            {
                // Only elements 0 and 1 are read: extra elements are ignored, and an array with
                // fewer than two elements throws.
                if (userId.GetType() == typeof(JArray))
                {
                    var jArray = userId as JArray;
                    if (jArray != null) dictionary.Add(Convert.ToUInt32(jArray[0]), Convert.ToUInt32(jArray[1]));
                }
                else
                    dictionary.Add(Convert.ToUInt32(userId), null);
            }

            // An empty collection gives an empty dictionary.
            return dictionary;
        }
    }
}
