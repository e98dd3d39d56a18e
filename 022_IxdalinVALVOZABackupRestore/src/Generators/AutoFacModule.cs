using Ixdalin.VALVOZA.BackupRestore.Commands;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.BackupRestore.Queries;
using Ixdalin.VALVOZA.Common.Extensions;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.BackupRestore.Generators;

#pragma warning disable CS1591

[GeneratedCode("Ixdalin.VALVOZA.SourceGenerator", "1.0")]
[ExcludeFromCodeCoverage]
[DebuggerNonUserCode]
internal sealed class AutoFacModule : Autofac.Module
{
    protected override void Load(Autofac.ContainerBuilder builder)
    {
        builder.RegisterExceptionHandler<CancelOngoingBackupRestoreCommand>();
        builder.RegisterExceptionHandler<DeleteBackupCommand>();
        builder.RegisterExceptionHandler<InitOnDemandBackupCommand, BackupRestoreOnDemandModel>();
        builder.RegisterExceptionHandler<InitOnDemandRestoreFromFileCommand, BackupRestoreOnDemandModel>();
        builder.RegisterExceptionHandler<InitOnDemandRestoreFromNameCommand, BackupRestoreOnDemandModel>();
        builder.RegisterExceptionHandler<MarkAllBackupRestoreHistoryAsAcknowledgedCommand>();
        builder.RegisterExceptionHandler<MarkBackupRestoreHistoryAsAcknowledgedCommand>();
        builder.RegisterExceptionHandler<PatchBackupConfigurationCommand, BackupConfigurationModel>();
        builder.RegisterExceptionHandler<PatchBackupConfigurationPasswordCommand, BackupConfigurationModel>();
        builder.RegisterExceptionHandler<UpdateBackupConfigurationCommand, BackupConfigurationModel>();
        builder.RegisterExceptionHandler<CheckBackupRestoreIsRunningQuery, BackupRestoreIsRunningModel>();
        builder.RegisterExceptionHandler<GetBackupConfigurationQuery, BackupConfigurationModel>();
        builder.RegisterExceptionHandler<GetBackupRestoreHistoryQuery, BackupRestoreHistoryListModel>();
        builder.RegisterExceptionHandler<GetBackupsQuery, BackupListModel>();
        builder.RegisterExceptionHandler<GetBackupToDownloadQuery, BackupDownloadModel>();
        builder.RegisterExceptionHandler<GetNumberOfUnacknowledgedHistoryQuery, NumberOfUnacknowledgedHistoryEntries>();
        builder.RegisterValidator<CancelOngoingBackupRestoreCommand>();
        builder.RegisterValidator<DeleteBackupCommand>();
        builder.RegisterValidator<InitOnDemandBackupCommand, BackupRestoreOnDemandModel>();
        builder.RegisterValidator<InitOnDemandRestoreFromFileCommand, BackupRestoreOnDemandModel>();
        builder.RegisterValidator<InitOnDemandRestoreFromNameCommand, BackupRestoreOnDemandModel>();
        builder.RegisterValidator<MarkAllBackupRestoreHistoryAsAcknowledgedCommand>();
        builder.RegisterValidator<MarkBackupRestoreHistoryAsAcknowledgedCommand>();
        builder.RegisterValidator<PatchBackupConfigurationCommand, BackupConfigurationModel>();
        builder.RegisterValidator<PatchBackupConfigurationPasswordCommand, BackupConfigurationModel>();
        builder.RegisterValidator<UpdateBackupConfigurationCommand, BackupConfigurationModel>();
        builder.RegisterValidator<CheckBackupRestoreIsRunningQuery, BackupRestoreIsRunningModel>();
        builder.RegisterValidator<GetBackupConfigurationQuery, BackupConfigurationModel>();
        builder.RegisterValidator<GetBackupRestoreHistoryQuery, BackupRestoreHistoryListModel>();
        builder.RegisterValidator<GetBackupsQuery, BackupListModel>();
        builder.RegisterValidator<GetBackupToDownloadQuery, BackupDownloadModel>();
        builder.RegisterValidator<GetNumberOfUnacknowledgedHistoryQuery, NumberOfUnacknowledgedHistoryEntries>();
    }
}
