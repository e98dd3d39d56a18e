/*
 * Defines AutoMapper maps between the backup-restore domain objects and the models and commands
 * exchanged with callers. A configuration read pairs the stored configuration with a byte array
 * that becomes the model's concurrency token. Update commands are turned into a new configuration
 * object, and history entries become flat history models. The two constructor-based maps ignore
 * every member afterward, so only the construction step fills the target.
 */
using AutoMapper;
using Ixdalin.VALVOZA.BackupRestore.Commands;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.BackupRestoreHistoryAggregate;
using Ixdalin.VALVOZA.Domain.Models;

namespace Ixdalin.VALVOZA.BackupRestore.Infrastructure.AutoMapper;

public sealed class BackupRestoreProfile : Profile
{
    public BackupRestoreProfile()
    {
        // Item2 of the tuple carries the concurrency token. When IsCustomBackupFolder is false,
        // the folder is reported as an empty string whatever value is stored.
        this.CreateMap<(BackupConfiguration, byte[]), BackupConfigurationModel>()
               .ForMember(x => x.IsCustomBackupFolder, opt => opt.MapFrom(src => src.Item1.IsCustomBackupFolder))
               .ForMember(x => x.CustomBackupFolder, opt => opt.MapFrom(src => src.Item1.IsCustomBackupFolder ? src.Item1.CustomBackupFolder : string.Empty))
               .ForMember(x => x.BackupInterval, opt => opt.MapFrom(src => src.Item1.BackupInterval))
               .ForMember(x => x.RetentionPolicyInterval, opt => opt.MapFrom(src => src.Item1.RetentionPolicyInterval))
               .ForMember(x => x.ConcurrencyToken, opt => opt.MapFrom(src => src.Item2))
               .ReverseMap().ForAllMembers(opt => opt.Ignore());

        // The update command's settings become the configuration to store; its constructor checks
        // the retention policy against the backup interval.
        this.CreateMap<UpdateBackupConfigurationCommand, BackupConfiguration>().ConstructUsing(src => new BackupConfiguration(
            src.Password, src.BackupInterval, src.RetentionPolicyInterval, src.IsCustomBackupFolder, src.CustomBackupFolder))
            .ForAllMembers(opt => opt.Ignore());

        // Action is exported as its enum member name, and RowVersion becomes ConcurrencyToken.
        this.CreateMap<BackupRestoreHistory, BackupRestoreHistoryModel>().ConstructUsing(src => new BackupRestoreHistoryModel
        {
            CreationTime = src.HistoryTime,
            ActionType = src.Action.ToString(),
            ErrorLocalizationKey = src.ErrorLocalizationKey,
            ErrorMessage = src.ErrorMessage,
            Acknowledged = src.Acknowledged,
            HistoryId = src.Id,
            Username = src.Username,
            ConcurrencyToken = src.RowVersion,
            BackupDate = src.BackupDate
        }).ForAllMembers(opt => opt.Ignore());
    }
}
