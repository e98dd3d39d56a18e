/*
 * A single name/value pair read from an ONVIF event message.
 */
namespace Ixdalin.OnvifProxy
{
    public class OnvifSimpleItem
    {
        public string Name { get; internal set; }

        public string Value { get; internal set; }
    }
}
