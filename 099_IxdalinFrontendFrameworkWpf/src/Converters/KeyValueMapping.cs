/*
 * Holds one typed key-value pair and exposes it untyped with its declared types, so non-generic
 * code can match entries.
 */
using System;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    public class KeyValueMapping<TKey, TValue> : IKeyValueMapping
    {
        public TKey Key { get; set; }

        public TValue Value { get; set; }

        object IKeyValueMapping.Key => Key;

        object IKeyValueMapping.Value => Value;

        public Type KeyType => typeof(TKey);

        public Type ValueType => typeof(TValue);
    }
}
