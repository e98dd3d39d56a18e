/*
 * Converts a Node plus an interface name, passed as the binding parameter, into the int stored
 * under the "ProductGroup" attribute of that node's interface. Convert checks both input types and
 * hands off to GetProductGroupsCount, which looks up the attribute id on first use and keeps it.
 * Any missing piece yields 0, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    internal class GroupsCountConverter : IValueConverter
    {
        /// <summary>
        /// -1 means the attribute id has not been looked up yet; once it is set, it is reused for
        /// every later node this converter instance sees.
        /// </summary>
        private int _productGroupAttributeId = -1;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int ret = 0;

            if (value is Node node && parameter is string interfaceName)
            {
                ret = GetProductGroupsCount(node, interfaceName);
            }

            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }

        private int GetProductGroupsCount(Node node, string interfaceName)
        {
            if (_productGroupAttributeId == -1)
            {
                _productGroupAttributeId = node.RuntimeContext.Helper.GetAttributeId("ProductGroup");
            }

            InterfaceInfo interfaceInfo = node.RuntimeContext.Helper.GetInterfaceByName(node, interfaceName);

            // A missing interface and an interface without the attribute both give 0, so the
            // binding always receives an int.
            if (interfaceInfo == null || !interfaceInfo.Attributes.TryGet(_productGroupAttributeId, out int productGroupsCount))
            {
                return 0;
            }

            return productGroupsCount;
        }
    }
}
