/*
 * Describes one item of an ONVIF topic by name and data type.
 */
namespace Ixdalin.OnvifProxy
{
    public class OnvifSimpleItemType
    {
        public string Name { get; internal set; }

        public string DataType { get; internal set; }
    }
}
