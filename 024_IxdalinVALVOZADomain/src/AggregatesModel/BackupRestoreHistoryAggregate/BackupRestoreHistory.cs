/*
 * Records one backup, restore or backup-delete event as an aggregate root, with its time, outcome,
 * optional user and error details, and an acknowledgement flag. Every property has a private
 * setter, so after construction the only shown change is Acknowledge setting the flag.
 */
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.BackupRestoreHistoryAggregate;

public sealed class BackupRestoreHistory : Entity, IAggregateRoot
{
	private BackupRestoreHistory() { }

	/// <summary>
	/// Only the time and action are required; the user, both error fields and the backup date
	/// default to null, as for a successful automatic backup.
	/// </summary>
	public BackupRestoreHistory(DateTimeOffset historyTime, BackupRestoreAction action, string? username = null, string? errorLocalizationKey = null, string? errorMessage = null, DateTimeOffset? backupDate = null) : base()
	{
		HistoryTime = historyTime;
		Action = action;
		Username = username;
		ErrorLocalizationKey = errorLocalizationKey;
		ErrorMessage = errorMessage;
		BackupDate = backupDate;
	}

	public DateTimeOffset HistoryTime { get; private set; }

	public BackupRestoreAction Action { get; private set; }

	public string? ErrorLocalizationKey { get; private set; }

	public string? ErrorMessage { get; private set; }
	
	public string? Username { get; private set; }

	/// <summary>
	/// Not set by the constructor, so it starts at false, the bool default, until Acknowledge is
	/// called.
	/// </summary>
	public bool Acknowledged { get; private set; }

	public DateTimeOffset? BackupDate { get; private set; }

	public void Acknowledge()
	{
		// Acknowledging again leaves the value true; there is no way back to false.
		Acknowledged = true;
	}
}
