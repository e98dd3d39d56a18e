/*
 * Serializable clipboard payload that pairs an interface name with the bytes of a serialized node;
 * both are fixed at construction.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;

    [Serializable]
    public class ClipboardData
    {
        public ClipboardData(string interfaceName, byte[] serializedNode)
        {
            this.InterfaceName = interfaceName;
            this.SerializedNode = serializedNode;
        }

        public string InterfaceName { get; }

        public byte[] SerializedNode { get; }
    }
}
