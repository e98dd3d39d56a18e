/*
 * Registers AutoMapper maps between the Group model, the DeviceGroup domain entity and the create
 * and update device group commands. Maps into DeviceGroup and the commands are built through their
 * constructors, while maps back onto Group copy the id, the concurrency token and the parent id.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Application.DeviceGroups.Commands;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Models.Devices;

namespace Ixdalin.VALVOZA.Infrastructure.AutoMapper;

/// <summary>
/// Device group profile.
/// </summary>
public sealed class DeviceGroupProfile : Profile
{
    /// <summary>
    /// Device group profile.
    /// </summary>
    public DeviceGroupProfile()
    {
        // The parent is a new DeviceGroup whose name is the parent id's text and whose order is 0.
        // A blank name becomes empty and a missing order becomes 0.
        CreateMap<Group, DeviceGroup>()
            .ConstructUsing((src, context) =>
            {
                // create parent device group
                var parentDeviceGroup = src.ParentDeviceGroupID.HasValue ? new DeviceGroup(src.ParentDeviceGroupID.Value.ToString(), 0) : null;

                // create device group
                return new DeviceGroup(!string.IsNullOrWhiteSpace(src.Name) ? src.Name : string.Empty, src.Order.HasValue ? src.Order.Value : 0, parentDeviceGroup);
            });

        // A null ParentDeviceGroup gives a null ParentDeviceGroupID rather than an exception.
        CreateMap<DeviceGroup, Group>()
            .ForMember(dest => dest.ConcurrencyToken, opt => opt.MapFrom(src => src.RowVersion))
            .ForMember(dest => dest.DeviceGroupID, opt => opt.MapFrom(src => src.Id))
            .ForMember(dest => dest.ParentDeviceGroupID, opt => opt.MapFrom(src => src.ParentDeviceGroup != null ? (Guid?)src.ParentDeviceGroup.Id : null));

        // Order passes through unchanged, so it may be null here.
        CreateMap<Group, CreateDeviceGroupCommand>()
            .ConstructUsing(src => new CreateDeviceGroupCommand
            (
                string.IsNullOrEmpty(src.Name) ? "" : src.Name,
                src.Order
            ));

        CreateMap<CreateDeviceGroupCommand, DeviceGroup>();

        // A missing DeviceGroupID becomes a new random Guid, and a missing token becomes an empty
        // array.
        CreateMap<Group, UpdateDeviceGroupCommand>()
            .ConstructUsing(src => new UpdateDeviceGroupCommand
            (
                src.DeviceGroupID.HasValue ? src.DeviceGroupID.Value : Guid.NewGuid(),
                string.IsNullOrEmpty(src.Name) ? "" : src.Name,
                src.Order,
                src.ConcurrencyToken ?? Array.Empty<byte>()
            ));

        // Id is mapped explicitly because its name differs from DeviceGroupID.
        CreateMap<UpdateDeviceGroupCommand, Group>()
            .ForMember(dest => dest.DeviceGroupID, opt => opt.MapFrom(src => src.Id))
            .ForMember(dest => dest.ConcurrencyToken, opt => opt.MapFrom(src => src.ConcurrencyToken));
    }
}
