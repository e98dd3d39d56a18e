using System;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Marks a class as an interface behaviour of the runtime model (it is registered as an
    /// <see cref="Common.Model.IRuntimeInterfaceBehavior"/>).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class RuntimeInterfaceAttribute : Attribute
    {
    }

    /// <summary>
    /// Names the interface behaviour under which the product data refers to the class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class InterfaceBehaviorExportAttribute : Attribute
    {
        public InterfaceBehaviorExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// Names the rule that a class implements.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class RuleIdentifierAttribute : Attribute
    {
        public RuleIdentifierAttribute(string identifier)
        {
            Identifier = identifier;
        }

        public string Identifier { get; }
    }
}
