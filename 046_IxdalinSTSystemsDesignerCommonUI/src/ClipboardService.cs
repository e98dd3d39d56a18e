using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// Copy and paste of a node with its sub-tree: the copy is kept serialized (a snapshot, later
    /// changes of the node do not follow), together with the names of the interfaces it can be
    /// connected to a parent through (its down interfaces); paste builds new nodes from it in the
    /// given runtime.
    /// </summary>
    public class ClipboardService : IClipboardService
    {
        private readonly IRuntimeModelSerializer _serializer;
        private byte[] _data;
        private HashSet<string> _interfaces = new HashSet<string>();

        public ClipboardService(IRuntimeModelSerializer serializer)
        {
            _serializer = serializer;
        }

        public void SetData(Node node)
        {
            using (var stream = new MemoryStream())
            {
                _serializer.Save(stream, node.RuntimeContext, node);
                _data = stream.ToArray();
            }

            _interfaces = new HashSet<string>((node.ProductInfo.DownInterfaces ?? Enumerable.Empty<InterfaceInfo>()).Select(i => i.Model.Name));
        }

        public bool Contains(string interfaceName)
        {
            return _data != null && _interfaces.Contains(interfaceName);
        }

        public Node GetData(IRuntimeContext runtimeContext)
        {
            if (_data == null)
            {
                return null;
            }

            using (var stream = new MemoryStream(_data))
            {
                return _serializer.Load(_serializer.Load(stream), runtimeContext);
            }
        }
    }
}
