/*
 * Remembers property values per set of interfaces, so that the same interfaces give the same key
 * whatever order they arrive in. A second store also keys on a parent node. Add always writes to
 * the interface-only store, and also writes to the parent store when a parent is given. Get reads
 * from exactly one store, chosen by whether a parent is passed, and returns the type's default
 * when nothing was stored. Values are held as object and cast back on read.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Generic;
using System.Linq;



namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    public class PropertyHistory : IPropertyHistory
    {
        private class PropertyHistoryKey
        {
            /// <summary>
            /// Sorting the ids makes the key independent of input order. For example, interfaces
            /// with ids {5, 2} and {2, 5} both become [2, 5].
            /// </summary>
            public PropertyHistoryKey(InterfaceInfo[] interfacesInfo)
            {
                Ids = interfacesInfo.Select(info => info.Id).OrderBy(i => i).ToArray();
            }

            public int[] Ids { get; }

            /// <summary>
            /// XORs each sorted id raised to its 1-based position. For [2, 5] that is 2^1 = 2 and
            /// 5^2 = 25, and 2 XOR 25 = 27. Equal keys therefore always hash alike.
            /// </summary>
            public override int GetHashCode()
            {
                int hash = 0;

                for (int i = 0; i < Ids.Length; i++)
                {
                    hash = hash ^ (int)Math.Pow(Ids[i], i + 1);
                }

                return hash;
            }

            /// <summary>
            /// Two keys are equal when their sorted id arrays match element by element. Any other
            /// object falls back to object equality.
            /// </summary>
            public override bool Equals(object obj)
            {
                PropertyHistoryKey key = obj as PropertyHistoryKey;

                if (key != null)
                {
                    if (key.Ids.Length != Ids.Length)
                    {
                        return false;
                    }

                    for (int i = 0; i < Ids.Length; i++)
                    {
                        if (key.Ids[i] != Ids[i])
                        {
                            return false;
                        }
                    }

                    return true;
                }

                return base.Equals(obj);
            }
        }

        /// <summary>
        /// Key that also ties a value to a parent node. It matches only when the parent and the
        /// interface ids both match.
        /// </summary>
        private class ParentDependentPropertyHistoryKey : PropertyHistoryKey
        {
            public ParentDependentPropertyHistoryKey(Node parent, InterfaceInfo[] interfacesInfo)
                : base(interfacesInfo)
            {
                Parent = parent;
            }

            public Node Parent { get; }

            public override bool Equals(object obj)
            {
                ParentDependentPropertyHistoryKey parenthistorykey = obj as ParentDependentPropertyHistoryKey;

                // The parent is compared with Node's == operator before the ids are compared.
                return parenthistorykey != null ? Parent == parenthistorykey.Parent && base.Equals(parenthistorykey) : false;
            }

            /// <summary>
            /// Mixes the number after the last space of the parent's "UniqueName" into the base
            /// hash. For "Device 12" that gives 12 XOR base. Without a space, LastIndexOf returns
            /// -1, so the whole string is parsed. When parsing fails, TryParse leaves 0 and the
            /// hash equals the base hash.
            /// </summary>
            public override int GetHashCode()
            {
                string uniqueName = Parent.PropertyBag.GetProperty<string>("UniqueName");

                int parentNumber;

                int.TryParse(uniqueName.Substring(uniqueName.LastIndexOf(' ') + 1), out parentNumber);

                return parentNumber ^ base.GetHashCode();
            }
        }

        /// <summary>
        /// Interface-only store: key, then property id, then value.
        /// </summary>
        private Dictionary<PropertyHistoryKey, Dictionary<string, object>> _history = new Dictionary<PropertyHistoryKey, Dictionary<string, object>>();
        /// <summary>
        /// Store for values recorded with a parent. Entries are read only by Get calls that pass a
        /// parent.
        /// </summary>
        private Dictionary<ParentDependentPropertyHistoryKey, Dictionary<string, object>> _parentDependentHistory = new Dictionary<ParentDependentPropertyHistoryKey, Dictionary<string, object>>();

        public void Add<T>(InterfaceInfo[] interfacesInfo, string propertyId, T value, Node parent = null)
        {
            ArgumentChecker.ThrowIfNullFast(interfacesInfo);

            PropertyHistoryKey key = new PropertyHistoryKey(interfacesInfo);

            // The interface-only entry is written even when a parent is given, so a later Get
            // without a parent sees the latest value recorded under any parent.
            UpdateValue(key, _history, propertyId, value);

            if (parent != null)
            {
                var parentDependentKey = new ParentDependentPropertyHistoryKey(parent, interfacesInfo);

                UpdateValue(parentDependentKey, _parentDependentHistory, propertyId, value);
            }
        }

        /// <summary>
        /// Passing a parent reads only the parent-dependent store. It never falls back to the
        /// interface-only store.
        /// </summary>
        public T Get<T>(InterfaceInfo[] interfacesInfo, string propertyId, Node parent = null)
        {
            ArgumentChecker.ThrowIfNullFast(interfacesInfo);

            if (parent == null)
            {
                var key = new PropertyHistoryKey(interfacesInfo);

                return GetValue<PropertyHistoryKey, T>(key, _history, propertyId);
            }
            else
            {
                var parentDependentKey = new ParentDependentPropertyHistoryKey(parent, interfacesInfo);

                return GetValue<ParentDependentPropertyHistoryKey, T>(parentDependentKey, _parentDependentHistory, propertyId);
            }
        }

        /// <summary>
        /// Returns default(TValue) when either the key or the property id is missing. The cast
        /// unboxes or casts the stored object, so reading with a different type than was stored
        /// throws InvalidCastException.
        /// </summary>
        private TValue GetValue<TKey, TValue>(TKey key, Dictionary<TKey, Dictionary<string, object>> dictionary, string propertyId)
        {
            Dictionary<string, object> dictionaryValue;
            object objectValue;

            if (dictionary.TryGetValue(key, out dictionaryValue) && dictionaryValue.TryGetValue(propertyId, out objectValue))
            {
                return (TValue)objectValue;
            }

            return default(TValue);
        }

        /// <summary>
        /// Creates the inner dictionary on first use of a key. The indexer overwrites any earlier
        /// value for the same property id.
        /// </summary>
        private void UpdateValue<TKey, TValue>(TKey key, Dictionary<TKey, Dictionary<string, object>> dictionary, string propertyId, TValue value)
        {
            Dictionary<string, object> dictionaryValue;

            if (!dictionary.TryGetValue(key, out dictionaryValue))
            {
                dictionaryValue = new Dictionary<string, object>();

                dictionary.Add(key, dictionaryValue);
            }

            dictionaryValue[propertyId] = value;
        }
    }
}
