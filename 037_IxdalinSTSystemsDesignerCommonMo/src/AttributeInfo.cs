/*
 * Holds attribute values by integer id in three typed stores: string, int and double. Each lookup
 * goes to the store that matches the requested type. Bools are read from the int store, so a bool
 * and an int with the same id share one entry. The generic TryGet passes T on to the typed
 * overloads. The add methods write straight into the dictionaries handed to the constructor.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class AttributeInfo
    {
        /// <summary>
        /// Kept apart from the typed stores; no lookup or add method here touches it.
        /// </summary>
        public Dictionary<int, object> ObjectCache { get; } = new Dictionary<int, object>();

        private Dictionary<int, string> _stringValues;
        private Dictionary<int, int> _intValues;
        private Dictionary<int, double> _doubleValues;

        public AttributeInfo(
            Dictionary<int, string> stringValues,
            Dictionary<int, int> intValues,
            Dictionary<int, double> doubleValues)
        {
            _stringValues = stringValues;
            _intValues = intValues;
            _doubleValues = doubleValues;
        }

        /// <summary>
        /// Reads only the string store and gives null for a missing id, the same as for a stored
        /// null.
        /// </summary>
        public string this[int id] => _stringValues.TryGetValue(id, out var value) ? value : null;

        public bool TryGet(int id, out string result) => _stringValues.TryGetValue(id, out result);
        public bool TryGet(int id, out int result) => _intValues.TryGetValue(id, out result);

        public bool TryGet(int id, out bool result)
        {
            if (_intValues.TryGetValue(id, out var value))
            {
                // Any positive int counts as true, so 3 gives true while 0 and -2 give false.
                result = value > 0;
                return true;
            }
            else
            {
                result = false;
                return false;
            }

        }
        public bool TryGet(int id, out double result) => _doubleValues.TryGetValue(id, out result);

        /// <summary>
        /// Gets the value of the attribute from the store of type T (string, int, bool or double).
        /// </summary>
        public bool TryGet<T>(int id, out T result)
        {
            bool found;
            object value;
            // T must match exactly, so types such as long, float or int? fall through to
            // NotSupportedException.
            if (typeof(T) == typeof(string))
            {
                found = TryGet(id, out string s);
                value = s;
            }
            else if (typeof(T) == typeof(int))
            {
                found = TryGet(id, out int i);
                value = i;
            }
            else if (typeof(T) == typeof(bool))
            {
                found = TryGet(id, out bool b);
                value = b;
            }
            else if (typeof(T) == typeof(double))
            {
                found = TryGet(id, out double d);
                value = d;
            }
            else
            {
                throw new System.NotSupportedException(typeof(T).Name);
            }

            // The boxed value unboxes cleanly because T equals its store's type; a miss yields
            // default, such as 0 or null.
            result = found ? (T)value : default(T);
            return found;
        }

        public bool ContainsString(int id) => _stringValues.ContainsKey(id);

        public bool ContainsDouble(int id) => _doubleValues.ContainsKey(id);

        public bool ContainsInt(int id) => _intValues.ContainsKey(id);

        public void AddString(int id, string value)
        {
            // Dictionary.Add throws on a duplicate id, so check with the matching Contains method
            // first.
            _stringValues.Add(id, value);
        }

        public void AddDouble(int id, double value)
        {
            _doubleValues.Add(id, value);
        }

        public void AddInt(int id, int value)
        {
            _intValues.Add(id, value);
        }
    }
}
