using AutoMapper;
using Ixdalin.VALVOZA.Application.SynchronizationConfig.Commands;
using Ixdalin.VALVOZA.BackupRestore.Commands;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Devices;

namespace Ixdalin.VALVOZA.Infrastructure.AutoMapper;

/// <summary>
/// Maps the stored configurations (multi-user ranges, synchronization and backup settings) to and from
/// the API models and commands.
/// </summary>
public sealed class ConfigurationProfile : Profile
{
    public ConfigurationProfile()
    {
        CreateMap<MultiUserRange, MultiUserRangeModel>()
            .ConstructUsing(src => new MultiUserRangeModel(src.InitialValue, src.FinalValue));

        // A range of one value is stored without a final value.
        CreateMap<MultiUserRangeModel, MultiUserRange>()
            .ConstructUsing(src => new MultiUserRange(src.InitialValue, src.FinalValue == src.InitialValue ? null : src.FinalValue));

        CreateMap<UpdateSynchronizationConfigurationCommand, SynchronizationConfiguration>()
            .ConstructUsing(src => new SynchronizationConfiguration(src.SynchronizationInterval, src.DeviceMaxResponseTime));

        // The configuration is built by its constructor only (its members have private setters).
        CreateMap<UpdateBackupConfigurationCommand, BackupConfiguration>()
            .ConstructUsing(src => new BackupConfiguration(src.Password, src.BackupInterval, src.RetentionPolicyInterval, src.IsCustomBackupFolder, src.CustomBackupFolder))
            .ForAllMembers(opt => opt.Ignore());
    }
}
