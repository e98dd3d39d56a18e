/*
 * Registers the AutoMapper conversions between device and device-group view models, the domain
 * aggregates, application commands and queries, and integration request models. The constructor
 * groups the registrations into three helpers. Several maps build their target entirely through a
 * constructor and replace null or blank input with empty strings, zero, Guid values or empty byte
 * arrays. The static helpers at the end null-guard the optional device group and modification date
 * for the Device-to-DeviceConfig map.
 */
using AutoMapper;
using System;
using System.Linq;
using Ixdalin.VALVOZA.Models.Devices;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Application.DeviceGroups.Commands;
using Ixdalin.VALVOZA.Application.Devices.Commands;
using Ixdalin.VALVOZA.Application.Devices.Queries;
using DeviceGroupAggregate = Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;

namespace Ixdalin.VALVOZA.Infrastructure.AutoMapper
{
    public sealed class DeviceProfile : Profile
    {
        public DeviceProfile()
        {
            CreateGroupMappings();
            CreateDeviceConfigMappings();
            CreateDeviceMappings();
        }


        private void CreateGroupMappings()
        {
            // Only the constructor builds the aggregate; ForAllMembers Ignore stops AutoMapper
            // from setting any property afterwards. A parent ID becomes a new DeviceGroup whose
            // name is that ID's string form, with order 0 and no parent of its own. For a parent
            // Guid g this gives DeviceGroup(g.ToString(), 0, null).
            CreateMap<VALVOZA.Models.Devices.Group, DeviceGroupAggregate.DeviceGroup>()
                .ConstructUsing((src, context) =>
                {
                    DeviceGroupAggregate.DeviceGroup? parentDeviceGroupId = src.ParentDeviceGroupID != null
                        ? new DeviceGroupAggregate.DeviceGroup(src.ParentDeviceGroupID.Value.ToString(), 0, null)
                        : null;

                    // A null Order maps to 0.
                    var order = src.Order.HasValue ? src.Order.Value : 0;

                    // A null, empty or whitespace-only name is passed as string.Empty.
                    return new DeviceGroupAggregate.DeviceGroup(
                        !string.IsNullOrWhiteSpace(src.Name) ? src.Name : string.Empty,
                        order,
                        parentDeviceGroupId);
                })
                .ForAllMembers(dest => dest.Ignore());

            // RowVersion becomes the concurrency token, and the parent is reduced to its Id or
            // null. The nested Groups and Devices collections, SyncStatusID and IsChecked keep
            // whatever the destination already holds. Other members map by matching names.
            CreateMap<DeviceGroupAggregate.DeviceGroup, VALVOZA.Models.Devices.Group>()
                .ForMember(dest => dest.ConcurrencyToken, opt => opt.MapFrom(src => src.RowVersion))
                .ForMember(dest => dest.DeviceGroupID, opt => opt.MapFrom(src => src.Id))
                .ForMember(dest => dest.ParentDeviceGroupID, opt => opt.MapFrom(src => src.ParentDeviceGroup != null ? (Guid?)src.ParentDeviceGroup.Id : null))
                .ForMember(dest => dest.SyncStatusID, opt => opt.Ignore())
                .ForMember(dest => dest.Groups, opt => opt.Ignore())
                .ForMember(dest => dest.Devices, opt => opt.Ignore())
                .ForMember(dest => dest.IsChecked, opt => opt.Ignore());

            // A null or empty Name becomes an empty string. Order is passed through unchanged and
            // may be null.
            CreateMap<VALVOZA.Models.Devices.Group, CreateDeviceGroupCommand>()
                .ConstructUsing(src => new CreateDeviceGroupCommand(
                    string.IsNullOrEmpty(src.Name) ? "" : src.Name,
                    src.Order));

            // A Group without DeviceGroupID produces a command with a freshly generated Guid on
            // every mapping. A null token becomes an empty byte array.
            CreateMap<VALVOZA.Models.Devices.Group, UpdateDeviceGroupCommand>()
                .ConstructUsing(src => new UpdateDeviceGroupCommand(
                    src.DeviceGroupID.HasValue ? src.DeviceGroupID.Value : Guid.NewGuid(),
                    string.IsNullOrEmpty(src.Name) ? string.Empty : src.Name,
                    src.Order,
                    src.ConcurrencyToken ?? Array.Empty<byte>()));
        }


        private void CreateDeviceConfigMappings()
        {
            // Flattens NetworkAddress, ProductId and SynchronizationStatus into flat fields.
            // CreationDate and ModificationDate take the DateTimeOffset's DateTime, which keeps
            // the clock time and drops the offset. Password is never copied into the config.
            CreateMap<Device, DeviceConfig>()
                .ForMember(dest => dest.Thumbprint, opt => opt.MapFrom(src => src.Thumbprint))
                .ForMember(dest => dest.Ip, opt => opt.MapFrom(src => src.NetworkAddress.IPV4))
                .ForMember(dest => dest.Port, opt => opt.MapFrom(src => src.NetworkAddress.Port))
                .ForMember(dest => dest.MapDeviceID, opt => opt.MapFrom(src => src.Id))
                .ForMember(dest => dest.ConcurrencyToken, opt => opt.MapFrom(src => src.RowVersion))
                .ForMember(dest => dest.DeviceGroup, opt => opt.MapFrom(src => src.DeviceGroup))
                .ForMember(dest => dest.DeviceGroupID, opt => opt.MapFrom(src => GetDeviceGroupId(src)))
                .ForMember(dest => dest.DeviceGroupName, opt => opt.MapFrom(src => GetDeviceGroupName(src)))
                .ForMember(dest => dest.Password, opt => opt.Ignore())
                .ForMember(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.ProductId.ProductId))
                .ForMember(dest => dest.SyncStatusID, opt => opt.MapFrom(src => src.SynchronizationStatus.Name))
                .ForMember(dest => dest.UserName, opt => opt.MapFrom(src => src.Username))
                .ForMember(dest => dest.CreationDate, opt => opt.MapFrom(src => src.CreationDate.DateTime))
                .ForMember(dest => dest.ModificationDate, opt => opt.MapFrom(src => GetModificationDate(src)))
                .ForMember(dest => dest.IsChecked, opt => opt.Ignore());

            // Arguments are positional, so their order must match the GetDeviceProductIdQuery
            // constructor.
            CreateMap<DeviceConnectionConfig, GetDeviceProductIdQuery>()
                .ConstructUsing(src => new GetDeviceProductIdQuery(
                    src.Ip,
                    src.UserName,
                    src.MapDeviceID,
                    src.Password,
                    src.Port));

            // A missing MapDeviceID becomes Guid.Empty. A blank Name or Description becomes an
            // empty string. A null token becomes an empty byte array. Ip, UserName, Password and
            // Port pass through unchanged.
            CreateMap<DeviceConfig, UpdateDeviceCommand>()
                .ConstructUsing(src => new UpdateDeviceCommand(
                    src.MapDeviceID.HasValue ? src.MapDeviceID.Value : Guid.Empty,
                    string.IsNullOrWhiteSpace(src.Name) ? string.Empty : src.Name,
                    string.IsNullOrWhiteSpace(src.Description) ? string.Empty : src.Description,
                    src.Ip,
                    src.UserName,
                    src.Password,
                    src.Port,
                    src.ConcurrencyToken ?? Array.Empty<byte>()));

            // Name and Description follow the same blank-to-empty rule as the update map.
            // SerialNumber passes through as given.
            CreateMap<DeviceConfig, CreateDeviceCommand>()
                .ConstructUsing(src => new CreateDeviceCommand(
                    string.IsNullOrWhiteSpace(src.Name) ? string.Empty : src.Name,
                    string.IsNullOrWhiteSpace(src.Description) ? string.Empty : src.Description,
                    src.SerialNumber,
                    src.Ip,
                    src.UserName,
                    src.Password,
                    src.Port));
        }

        private void CreateDeviceMappings()
        {
            // The fifth constructor argument, which the Device map fills with Thumbprint, is
            // always null here.
            CreateMap<CreateDeviceCommand, MAP5000.Integration.Models.Devices.GetDeviceInformationModel>()
                .ConstructUsing(src => new(
                    src.IPV4,
                    src.Port,
                    src.Username,
                    src.Password,
                    null));

            // ProductId is mapped to SerialNumber. Every DeviceConfig member that the command does
            // not supply is explicitly ignored, so it keeps its default or existing value.
            CreateMap<CreateDeviceCommand, DeviceConfig>()
                .ForMember(dest => dest.Ip, opt => opt.MapFrom(src => src.IPV4))
                .ForMember(dest => dest.UserName, opt => opt.MapFrom(src => src.Username))
                .ForMember(dest => dest.Password, opt => opt.MapFrom(src => src.Password))
                .ForMember(dest => dest.SerialNumber, opt => opt.MapFrom(src => src.ProductId))
                .ForMember(dest => dest.Port, opt => opt.MapFrom(src => src.Port))
                .ForMember(dest => dest.ConcurrencyToken, opt => opt.Ignore())
                .ForMember(dest => dest.Order, opt => opt.Ignore())
                .ForMember(dest => dest.SyncStatusID, opt => opt.Ignore())
                .ForMember(dest => dest.DeviceGroupName, opt => opt.Ignore())
                .ForMember(dest => dest.DeviceGroupID, opt => opt.Ignore())
                .ForMember(dest => dest.DeviceGroup, opt => opt.Ignore())
                .ForMember(dest => dest.CreationDate, opt => opt.Ignore())
                .ForMember(dest => dest.ModificationDate, opt => opt.Ignore())
                .ForMember(dest => dest.Secure, opt => opt.Ignore())
                .ForMember(dest => dest.MapDeviceID, opt => opt.Ignore())
                .ForMember(dest => dest.Thumbprint, opt => opt.Ignore())
                .ForMember(dest => dest.IsChecked, opt => opt.Ignore());

            // LoginId and Passcode feed the username and password positions. A null Passcode
            // becomes an empty string, and the thumbprint argument is null.
            CreateMap<GetDeviceProductIdQuery, MAP5000.Integration.Models.Devices.GetDeviceInformationModel>()
                .ConstructUsing(src => new(
                    src.IPV4,
                    src.Port,
                    src.LoginId,
                    src.Passcode ?? "",
                    null));

            // The null-forgiving operators pass Username and Password through as they are, even
            // when null. Only this map supplies a thumbprint, taken from the stored device.
            CreateMap<Device, MAP5000.Integration.Models.Devices.GetDeviceInformationModel>()
                .ConstructUsing(src => new(
                    src.NetworkAddress.IPV4,
                    src.NetworkAddress.Port,
                    src.Username!,
                    src.Password!,
                    src.Thumbprint));
        }

        /// <summary>
        /// Returns the group's Id, or null when the device has no group.
        /// </summary>
        private static Guid? GetDeviceGroupId(Device device)
        {
            return device.DeviceGroup == null ? null : device.DeviceGroup.Id;
        }

        /// <summary>
        /// Returns the group's Name, or null when the device has no group.
        /// </summary>
        private static string? GetDeviceGroupName(Device device)
        {
            return device.DeviceGroup == null ? null : device.DeviceGroup.Name;
        }

        /// <summary>
        /// Converts an optional DateTimeOffset to its DateTime, so a missing modification date
        /// stays null.
        /// </summary>
        private static DateTime? GetModificationDate(Device device)
        {
            return device.ModificationDate.HasValue ? device.ModificationDate.Value.DateTime : null;
        }
    }
}
