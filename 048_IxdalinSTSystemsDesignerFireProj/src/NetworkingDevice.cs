/*
 * Plain data holder for a networking product, its price, children, interfaces and mode.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class NetworkingDevice
    {
        public ProductInfo Product;
        public decimal Price;
        public List<ProductInfo> Children = new List<ProductInfo>();
        /// <summary>
        /// Unlike Children, Inputs and Outputs start null until assigned.
        /// </summary>
        public List<NetworkingInterface> Inputs;
        public List<NetworkingInterface> Outputs;
        public NetworkingMode Mode;
    }
}
