/*
 * Holds one key and value pair as an aggregate root. Both must be non-empty when created, only the
 * value can later change, and the key has no setter outside the constructor.
 */
using Ixdalin.VALVOZA.Domain.Exceptions.Configurations;
using Ixdalin.VALVOZA.Domain.SeedWork;


namespace Ixdalin.VALVOZA.Domain.AggregatesModel.ConfigurationAggregate;

public sealed class Configuration : Entity, IAggregateRoot
{
	private Configuration() { }

	public Configuration(string key, string value) : base()
	{
		// The key is checked first, so if both are empty the key exception is the one thrown.
		if (string.IsNullOrEmpty(key))
			throw new ConfigurationBadKeyException($"{nameof(key)} cannot be null or empty.");

		if (string.IsNullOrEmpty(value))
			throw new ConfigurationBadValueException($"{nameof(value)} cannot be null or empty.");

		Key = key;
		Value = value;
	}

	public string Key { get; private set; }

	public string Value { get; private set; }

	public void Update(string value)
	{
		// The new value is held to the same null-or-empty rule as at construction, so a stored
		// value never becomes empty through Update.
		if (string.IsNullOrEmpty(value))
			throw new ConfigurationBadKeyException(nameof(value));

		Value = value;
	}
}
