using AutoMapper;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceHistoryAggregate;
using Ixdalin.VALVOZA.Models.DeviceHistories;

namespace Ixdalin.VALVOZA.Infrastructure.AutoMapper;

/// <summary>
/// Maps a device's synchronization history entry to the API model.
/// </summary>
public sealed class DeviceHistoryProfile : Profile
{
    public DeviceHistoryProfile()
    {
        CreateMap<DeviceHistory, DeviceHistoryModel>()
            .ForMember(dest => dest.CreationTime, opt => opt.MapFrom(src => src.HistoryTime))
            .ForMember(dest => dest.ActionType, opt => opt.MapFrom(src => src.Action.ToString()))
            .ForMember(dest => dest.ErrorType, opt => opt.MapFrom(src => src.ErrorType.HasValue ? src.ErrorType.Value.ToString() : null));
    }
}
