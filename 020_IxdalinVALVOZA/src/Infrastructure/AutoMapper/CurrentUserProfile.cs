using AutoMapper;
using Ixdalin.VALVOZA.AMS.Integration.Provider;
using Ixdalin.VALVOZA.Models;

namespace Ixdalin.VALVOZA.Infrastructure.AutoMapper;

/// <summary>
/// Maps the signed-in user of the request to the model the web app reads.
/// </summary>
public sealed class CurrentUserProfile : Profile
{
    public CurrentUserProfile()
    {
        CreateMap<CurrentUserProvider, CurrentUserModel>()
            .ForMember(dest => dest.UserRole, opt => opt.MapFrom(src => src.UserRoleStr))
            .ForMember(dest => dest.Languages, opt => opt.MapFrom(src => src.Languages));
    }
}
