// Stand-in for the OPC server framework's plug-in interfaces and enums (namespace OpcServerFramework): the members its
// plug-ins call. The framework itself is a COM OPC DA/AE server; this stand-in keeps the items in memory.
using System;

namespace OpcServerFramework
{
    /// <summary>COM identity of the OPC server a plug-in makes.</summary>
    public interface IOpcServerFrameworkDefinitions
    {
        Guid AeGuid { get; }
        Guid DaGuid { get; }
        string Description { get; }
        string ProgId { get; }
    }

    /// <summary>Level of an item in the AE area space.</summary>
    public enum Hierarchy
    {
        Object,
        Level1,
        Level2
    }

    /// <summary>Value type of a command parameter.</summary>
    public enum CommandParameterType
    {
        _Boolean,
        _DateTime,
        _DynamicParameter
    }

    /// <summary>State number of an item, as its DA value and AE event carry it.</summary>
    public enum BisState
    {
        Unknown = 0
    }

    /// <summary>An item of the server's item tree.</summary>
    public interface ICombiItem
    {
        string Name { get; }
        string Description { get; set; }

        /// <summary>Names from the top of the tree down to this item, joined by dots.</summary>
        string QualifiedName { get; }
    }

    /// <summary>An item with a value (DA item and AE source).</summary>
    public interface ICombiLeaf : ICombiItem
    {
        IDetectorType DetectorType { get; }
    }

    /// <summary>A branch of the item tree.</summary>
    public interface ICombiNode : ICombiItem
    {
        ICombiLeaf CreateNewLeaf(IDetectorType detectorType, string name, Hierarchy hierarchy);
        ICombiNode CreateNewNode(string name);
    }

    /// <summary>A kind of item, with the commands a client may send to items of that kind.</summary>
    public interface IDetectorType
    {
        string Name { get; }
        ICommand CreateNewCommand(string name, string displayName, string description);
    }

    /// <summary>A command: as defined on a detector type, or as received with parameter values.</summary>
    public interface ICommand
    {
        string Name { get; }
        void CreateNewParameter(string name, string displayName, string description, CommandParameterType type);

        /// <summary>The value a client sent for the parameter; null when it sent none.</summary>
        ICommandParameterValue GetParameterValue(string name);
    }

    /// <summary>A command parameter's value as text.</summary>
    public interface ICommandParameterValue
    {
        string Value { get; }
    }

    /// <summary>An AE event category.</summary>
    public interface IAeCategory
    {
        IAeEvent PrepareAeEvent(ICombiLeaf source, BisState state);
    }

    /// <summary>An AE event ready to be sent to the subscribed clients.</summary>
    public interface IAeEvent
    {
        void Fire();
    }
}
