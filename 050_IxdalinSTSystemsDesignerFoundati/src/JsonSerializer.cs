/*
 * Converts objects to and from JSON text with Newtonsoft.Json, using two settings objects that
 * differ only in formatting and both write enums by name. The four types string, int, bool and
 * decimal skip Newtonsoft and are stored as quoted invariant-culture text, so those values
 * round-trip only when both Serialize and Deserialize are used. Newtonsoft failures and conversion
 * format failures are rethrown as SerializerException, with the original exception kept as the
 * inner exception.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal class JsonSerializer : ISerializer
    {
        private JsonSerializerSettings _settings = new JsonSerializerSettings();

        private JsonSerializerSettings _settingsIndented = new JsonSerializerSettings();

        public JsonSerializer()
        {
            InitSettings(_settings, Formatting.None);
            InitSettings(_settingsIndented, Formatting.Indented);
        }

        public string Serialize(Type type, object value, bool indented)
        {
            try
            {
                // check for primitive types, because simple value types cannot be deserialized
                if (type == typeof(string) || type == typeof(int) || type == typeof(bool) || type == typeof(decimal))
                {
                    // Example: int 42 becomes 42 wrapped in quotes, true becomes True in quotes,
                    // and 1.5m becomes 1.5 in quotes. Invariant culture means a decimal never gets
                    // a locale comma.
                    return "\"" + System.Convert.ChangeType(value, typeof(string), System.Globalization.CultureInfo.InvariantCulture) + "\"";
                }

                // The indented settings are used only when asked for; otherwise the output stays
                // on one line.
                return JsonConvert.SerializeObject(value, type, indented ? _settingsIndented : _settings);
            }
            catch (JsonSerializationException jse)
            {
                throw new SerializerException("Error while serializing data", jse);
            }
            catch (FormatException fe)
            {
                throw new SerializerException("Error while changing type of data", fe);
            }
        }

        public object Deserialize(Type type, string value)
        {
            // Null text is rejected before the try block, so that error is not wrapped in
            // SerializerException.
            ArgumentChecker.ThrowIfNullFast(value);
            try
            {
                // check for primitive types, because simple value types cannot be deserialized
                if (type == typeof(string) || type == typeof(int) || type == typeof(bool) || type == typeof(decimal))
                {
                    // Trim strips every leading and trailing quote character, so quoted True
                    // becomes True and then bool true. Text that cannot be parsed, such as an
                    // empty string for int, raises FormatException, which is wrapped below.
                    return System.Convert.ChangeType(value.Trim('\"'), type, System.Globalization.CultureInfo.InvariantCulture);
                }

                // Reading always uses the compact settings because formatting only matters when
                // writing, while the enum converter lets enum names be read back.
                return JsonConvert.DeserializeObject(value, type, _settings);
            }
            catch (JsonReaderException jre)
            {
                throw new SerializerException("Error while deserializing data", jre);
            }
            catch (JsonSerializationException jse)
            {
                throw new SerializerException("Error while deserializing data", jse);
            }
            catch (FormatException fe)
            {
                throw new SerializerException("Error while changing type of data (deserialization)", fe);
            }
        }

        public string Serialize<T>(T value, bool indended)
        {
            return this.Serialize(typeof(T), value, indended);
        }

        public T Deserialize<T>(string value)
        {
            return (T)this.Deserialize(typeof(T), value);
        }

        /// <summary>
        /// Both settings objects go through this shared setup, so a converter added here applies to
        /// indented and compact output alike.
        /// </summary>
        private void InitSettings(JsonSerializerSettings settings, Formatting formatting)
        {
             settings.Formatting = formatting;
             settings.Converters.Add(new StringEnumConverter());           
        }
    }
}
