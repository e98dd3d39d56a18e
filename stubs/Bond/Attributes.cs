// Stand-in for Bond (Bond.Core.CSharp, not served): the three schema attributes that the message contracts carry.
// The bus carries JSON, so nothing serializes with Bond; the attributes only mark the schema.
using System;

namespace Bond
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, Inherited = false)]
    public sealed class SchemaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false)]
    public sealed class IdAttribute : Attribute
    {
        public IdAttribute(ushort id)
        {
            Value = id;
        }

        public ushort Value { get; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter | AttributeTargets.ReturnValue, Inherited = false)]
    public sealed class TypeAttribute : Attribute
    {
        public TypeAttribute(Type type)
        {
            Value = type;
        }

        public Type Value { get; }
    }
}
