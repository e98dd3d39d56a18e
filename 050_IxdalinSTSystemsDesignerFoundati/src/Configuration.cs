/*
 * Resolves typed settings by asking string providers in a fixed order and deserializing the first
 * value found, and writes typed values to user preferences. Keys default to the type name. The
 * provider order is fixed once in the constructor. A value that fails to deserialize is reported
 * to the error registry and the lookup falls through to later providers. ValidateData compares two
 * stored timestamps and clears preferences when the update stamp is older than the installation
 * stamp.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal class Configuration : IConfiguration
    {
        private const string InstallationDateKey = "InstallationDate";
        private const string PreferencesUpdateDateKey = "PreferencesUpdateDate";
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";  

        private IEnumerable<IConfigurationProvider> _providers;
        private IUserPreferences _preferences;
        private ISerializer _serializer;
        private IErrorRegistry _errors;

        public Configuration( IEnumerable<Lazy<IConfigurationProvider, OrderedMetadata>> providers, IUserPreferences preferences, ISerializer serializer, IErrorRegistry errors)
        {
            _errors = errors;
            // Ascending Order means lower values are consulted first. ToList resolves every Lazy
            // here, so all providers are created together with the configuration.
            _providers = providers.OrderBy( s => s.Metadata.Order ).Select( s => s.Value ).ToList();
            _serializer = serializer;
            _preferences = preferences;
        }

        public T Get<T>( string key = null ) where T : new()
        {
            // Falls back to a fresh new T(), whereas GetValue falls back to default(T), e.g. null
            // for strings.
            return Get( key, new T(), null );
        }

        public T GetValue<T>( string key = null )
        {
            return Get<T>( key, default(T), null );
        }

        public void Set<T>( T value, string key = null )
        {
            try
            {
                // Writes only to user preferences. A serializer failure is registered as a warning
                // and the value is dropped.
                var serializedValue = _serializer.Serialize( value, false );
                _preferences.Set( GetKey<T>( key ), serializedValue );
            }
            catch( SerializerException ex )
            {
                _errors.Register( this, Imp.TextResources.Resources.FailedToReadUserPreferences, ex, ErrorTypes.ValueWarning | ErrorTypes.ConfigFile );
            }
        }

        /// <summary>
        /// The first provider returning non-null wins even if a later one also has the key. If its
        /// text fails to deserialize, a warning is registered and the loop continues, so a later
        /// provider's value can still be returned. targetType lets the caller deserialize into a
        /// type other than T, and the result is still cast to T.
        /// </summary>
        public T Get<T>( string key, T defaultValue, Type targetType = null )
        {
            string resultKey = GetKey<T>( key );
            if( targetType == null )
            {
                targetType = typeof( T );
            }
            foreach( var provider in _providers )
            {
                var settings = provider.Get( resultKey );

                if( settings != null )
                {
                    try
                    {
                        return (T)_serializer.Deserialize( targetType, settings );
                    }
                    catch( SerializerException ex )
                    {
                        _errors.Register( this, Imp.TextResources.Resources.FailedToReadConfigurationFile, ex, ErrorTypes.ValueWarning | ErrorTypes.ConfigFile );
                    }
                }
            }

            return defaultValue;
        }

        public void ValidateData()
        {
            // A missing or unparsable stamp becomes DateTime.MinValue. With no installation stamp
            // nothing is earlier than MinValue, so nothing is cleared. With an installation stamp
            // but no update stamp, MinValue is earlier and all preferences are cleared.
            DateTime installationDateTime = DateTimeParse(GetValue<string>(InstallationDateKey));
            if (DateTimeParse(GetValue<string>(PreferencesUpdateDateKey)) < installationDateTime)
            {
                _preferences.ClearAll();
                // The new stamp is formatted with DateFormat and serialized the same way Set does,
                // so the next call reads it back through GetValue<string>.
                string serializedValue = _serializer.Serialize(DateTime.Now.ToString(DateFormat), false);
                _preferences.Set(PreferencesUpdateDateKey, serializedValue);
            }
        }

        private DateTime DateTimeParse(string value)
        {
            var resultDate = DateTime.MinValue;
            if (value != null)
            {
                // The string returned by GetValue goes through Deserialize again as a string
                // before parsing. TryParse leaves MinValue in place if parsing fails.
                DateTime.TryParse(_serializer.Deserialize(typeof(string), value) as string, out resultDate);
            }

            return resultDate;
        }

        private string GetKey<T>( string key )
        {
            // For example, GetValue<string>() with no key looks up "String".
            if( string.IsNullOrEmpty( key ) )
            {
                return typeof( T ).Name;
            }
            else
            {
                return key;
            }
        }
    }
}
