/*
 * Declares saving a node to a stream and loading in two steps: first from a stream to a Storage,
 * then from that Storage to a Node with a context. It also turns single nodes into byte arrays and
 * back.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.IO;

    public interface IRuntimeModelSerializer
    {
        void Save(Stream stream, IRuntimeContext context, Node node);

        Storage Load(Stream stream);

        Node Load(Storage storage, IRuntimeContext context);

        byte[] SerializeNode(Node node);

        Node DeserializeNode(byte[] serializedNode, IRuntimeContext runtimeContext);
    }
}
