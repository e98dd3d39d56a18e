/*
 * Keeps a list of multi-user login ID ranges as one serialized configuration entry under a fixed
 * key, with a row version used as the concurrency token. GetAsync reads and deserializes the
 * entry. UpdateAsync writes it back, and after a successful save with a non-empty list it deletes
 * persons whose multi-device flag disagrees with the new ranges. IsLoginInRangeAsync reuses
 * GetAsync and GetMultiUserIds, comparing logins as three-digit zero-padded strings.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.ConfigurationAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Microsoft.EntityFrameworkCore;
using System.Collections.Immutable;

namespace Ixdalin.VALVOZA.Domain.Services;

internal sealed class MultiUserRangesService(
	IConfigurationRepository repository,
	IConfigurationSerializer serializer,
	IPersonDeviceAssignmentService personDeviceAssignmentService,
	IPersonRepository personRepository) : IMultiUserRangesService
{
	private const string Key = "MultiUserRanges";

	private readonly IConfigurationRepository _repository = repository ?? throw new ArgumentNullException(nameof(repository));

	private readonly IConfigurationSerializer _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));

	private readonly IPersonDeviceAssignmentService _personDeviceAssignmentService = personDeviceAssignmentService ?? throw new ArgumentNullException(nameof(personDeviceAssignmentService));

	private readonly IPersonRepository _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));

	public async Task<(ImmutableArray<MultiUserRange> ranges, byte[] concurrencyToken)> GetAsync(CancellationToken cancellationToken)
	{
		var confFile = await _repository.GetAsync(Key, cancellationToken);

		if (confFile == null)
		{
			// A missing entry gives empty ranges and an empty token; UpdateAsync ignores the token
			// when it has to add the entry.
			return ([.. Array.Empty<MultiUserRange>()], Array.Empty<byte>());
		}

		var ranges = _serializer.Deserialize(confFile.Value, typeof(IEnumerable<MultiUserRange>)) as List<MultiUserRange>;

		// The cast succeeds only when the serializer returns a List; any other result is treated
		// like a missing entry and drops the row version too.
		return ranges == null ? ([.. Array.Empty<MultiUserRange>()], Array.Empty<byte>()) : ([.. ranges], confFile.RowVersion);
	}

	public async Task<(DomainResponse result, byte[] concurrencyToken)> UpdateAsync(IEnumerable<MultiUserRange>? ranges, byte[] concurrencyToken, CancellationToken cancellationToken)
	{
		// Null ranges are stored as an empty list.
		var value = _serializer.Serialize(ranges ?? Array.Empty<MultiUserRange>(), typeof(IEnumerable<MultiUserRange>));

		var configuration = await _repository.GetAsync(Key, cancellationToken);

		if (configuration == null)
		{
			configuration = new Configuration(Key, value);
			
			_repository.Add(configuration);
		}
		else
		{
			configuration.Update(value);

			// The caller's token from GetAsync goes to the repository so the save can detect a
			// concurrent change.
			_repository.Update(configuration, concurrencyToken);
		}

		var result = await _repository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

		// Cleanup runs only after a successful save and only for a non-empty list, so clearing all
		// ranges deletes no persons.
		if (result.Successful && ranges is not null && ranges.Any())
		{
			var multiDeviceUserIds = GetMultiUserIds(ranges);

			await RemoveMultiDeviceUsersOutOfTheRangeAsync(multiDeviceUserIds, cancellationToken);

			await RemoveLocalUsersInsideOfTheRangeAsync(multiDeviceUserIds, cancellationToken);
		}

		return (result, configuration.RowVersion);
	}

	public async Task<bool> IsLoginInRangeAsync(string loginId, bool isMultiDeviceUser, CancellationToken cancellationToken)
	{
		ArgumentException.ThrowIfNullOrWhiteSpace(loginId);

		var (userRanges, _) = await GetAsync(cancellationToken);

		var prohibitedMultiUserIds = GetMultiUserIds(userRanges);

		// Multi-device users are allowed only inside the ranges; other users are allowed in "005"
		// to "998" outside them. With ranges covering 10 to 12, login "011" passes for a
		// multi-device user, and "004" fails for everyone else.
		var allowedIds = isMultiDeviceUser ? (string[])[.. prohibitedMultiUserIds] : [.. Enumerable.Range(5, 994).Select(x => x.ToString("000")).Except(prohibitedMultiUserIds)];

		return allowedIds.Contains(loginId);
	}

	private async Task RemoveMultiDeviceUsersOutOfTheRangeAsync(IEnumerable<string> multiDeviceUserIds, CancellationToken cancellationToken)
	{
		// Multi-device persons whose login is no longer inside any range.
		var persons = await _personRepository.AllPersons
			.Include(x => x.Access)
			.Where(x => x.IsMultiDeviceUser != null && x.IsMultiDeviceUser == true && x.Access != null && x.Access.LoginID != null && !multiDeviceUserIds.Contains(x.Access.LoginID))
			.ToListAsync(cancellationToken);

		if (persons.Count > 0)
		{
			await _personDeviceAssignmentService.DeletePersonsAndDeviceAssignmentsAsync(persons, cancellationToken);
		}
	}

	private async Task RemoveLocalUsersInsideOfTheRangeAsync(IEnumerable<string> multiDeviceUserIds, CancellationToken cancellationToken)
	{
		// Local persons whose login now falls inside a range.
		var persons = await _personRepository.AllPersons
			.Include(x => x.Access)
			.Where(x => x.IsMultiDeviceUser != null && x.IsMultiDeviceUser == false && x.Access != null && x.Access.LoginID != null && multiDeviceUserIds.Contains(x.Access.LoginID))
			.ToListAsync(cancellationToken);

		if (persons.Count > 0)
		{
			await _personDeviceAssignmentService.DeletePersonsAndDeviceAssignmentsAsync(persons, cancellationToken);
		}
	}

	private static List<string> GetMultiUserIds(IEnumerable<MultiUserRange>? userRanges)
	{
		if (userRanges == null)
		{
			return [];
		}

		// Duplicates from overlapping ranges are removed before each number is padded, so 7
		// becomes "007".
		return [.. userRanges.SelectMany(range => range.GetRange()).Distinct().Select(x => x.ToString("000"))];
	}
}
