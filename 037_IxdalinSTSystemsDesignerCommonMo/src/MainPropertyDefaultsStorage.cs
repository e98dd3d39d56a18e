/*
 * Keeps user-chosen property defaults in the configuration. Each one is stored under its property
 * id as a PropertyWithDependencies holding the value plus serialized dependency values keyed by
 * name. Reads go through ReadFromConfig; when nothing is stored and an alternative source key was
 * given, the value under that key is copied into the property's own entry and saved on first read.
 * Set replaces the whole entry and so drops existing dependencies. Dependency values can be added
 * only to an entry that already exists.
 */
using System;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model;

/// <summary>
/// IPropertyDefaultsStorage implementation that stores values in the whole system config file.
/// </summary>
public class MainPropertyDefaultsStorage : IPropertyDefaultsStorage
{
    private readonly IConfiguration _configuration;
    private readonly ISerializer _serializer;
    private readonly ILogger _logger;
    private readonly string _alternativeValueSource;

    public MainPropertyDefaultsStorage(
        IConfiguration configuration,
        ISerializer serializer,
        ILogger logger,
        string alternativeValueSource = null)
    {
        _configuration = configuration;
        _serializer = serializer;
        _logger = logger;
        _alternativeValueSource = alternativeValueSource;
    }

    /// <summary>
    /// Returns the stored value for the given property or the given default value if none is stored.
    /// </summary>
    public object Get(string propertyId, object defaultValue, Type propertyType)
    {
        // A stored null Value also falls back to defaultValue; propertyType is not used.
        return ReadFromConfig(propertyId)?.Value ?? defaultValue;
    }

    public void Set(string propertyId, object value)
    {
        // The message text is built only if the logger evaluates the Lazy.
        _logger.UserAction(new Lazy<string>(() => $"User options: {propertyId} -> {value}"));
        StoreToConfig(propertyId, new PropertyWithDependencies { Value = value });
    }

    public void AddDependencyValue(string propertyId, string dependencyName, object dependencyValue)
    {
        var storedValueItem = ReadFromConfig(propertyId);
        if (storedValueItem != null)
        {
            _logger.UserAction(new Lazy<string>(() => $"User options: {dependencyName} -> {dependencyValue}"));
            // A null dependency value removes the dependency rather than storing a serialized
            // null.
            if (dependencyValue != null)
            {
                // The value is serialized with its runtime type, so ReadDependencyValue needs a
                // compatible type to deserialize it.
                var serialized = _serializer.Serialize(dependencyValue.GetType(), dependencyValue, false);
                storedValueItem.Dependencies[dependencyName] = serialized;
            }
            else if (storedValueItem.Dependencies.ContainsKey(dependencyName))
            {
                storedValueItem.Dependencies.Remove(dependencyName);
            }

            // The entry is saved back in every case, including when a null value removed nothing.
            StoreToConfig(propertyId, storedValueItem);
        }
    }

    public object ReadDependencyValue(string propertyId, string dependencyName, Type dependencyValueType)
    {
        var storedValueItem = ReadFromConfig(propertyId);
        object dependencyValue = null;
        if (storedValueItem != null &&
            storedValueItem.Dependencies.TryGetValue(dependencyName, out var dependencyValueString))
        {
            // When there is no entry, or no dependency of that name, the result stays null.
            dependencyValue = _serializer.Deserialize(dependencyValueType, dependencyValueString);
        }

        return dependencyValue;
    }

    private PropertyWithDependencies ReadFromConfig(string propertyId)
    {
        PropertyWithDependencies item = _configuration.Get<PropertyWithDependencies>(propertyId, null, null);

        if (item == null && !string.IsNullOrEmpty(_alternativeValueSource))
        {
            // The alternative key holds a plain value, which becomes the Value of a new entry with
            // no dependencies.
            var value = _configuration.Get<object>(_alternativeValueSource, null, null);
            if (value != null)
            {
                item = new PropertyWithDependencies { Value = value };
                StoreToConfig(propertyId, item);
            }
        }

        return item;
    }

    private void StoreToConfig(string propertyId, PropertyWithDependencies value)
    {
        _configuration.Set(value, propertyId);
    }
}
