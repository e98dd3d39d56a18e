using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    /// <summary>
    /// Keeps the icon canvases of products for reuse: Get hands out a stored canvas of the node's
    /// product (by CTN) or draws a new one from the node's icon data, Store takes it back when
    /// its control unloads. A node whose icon is not loaded yet gets an empty canvas and no key,
    /// so it is not stored.
    /// </summary>
    public class IconsPool
    {
        private readonly Dictionary<string, Stack<Canvas>> _free = new Dictionary<string, Stack<Canvas>>();
        private readonly IconDataConverter _converter = new IconDataConverter();

        public Canvas Get(Node node, out string ctn)
        {
            var data = node.RuntimeContext.NodeIconService.GetCachedIconDataForNode(node);
            if (data == null)
            {
                ctn = null;
                return new Canvas();
            }

            ctn = node.ProductInfo.Ctn;
            if (_free.TryGetValue(ctn, out var stack) && stack.Count > 0)
            {
                return stack.Pop();
            }

            return (Canvas)_converter.Convert(data, typeof(Canvas), null, CultureInfo.CurrentCulture);
        }

        public void Store(Canvas icon, string ctn)
        {
            if (!_free.TryGetValue(ctn, out var stack))
            {
                stack = new Stack<Canvas>();
                _free[ctn] = stack;
            }

            stack.Push(icon);
        }
    }
}
