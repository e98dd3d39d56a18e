namespace Ixdalin.VideoSDK.ONVIFLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Width and height in pixels, as the ONVIF VideoResolution type gives them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct Resolution
    {
        public int Width;
        public int Height;
    }

    /// <summary>
    /// Position and size in pixels, as the ONVIF IntRectangle type gives them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
    }

    [ComEventInterface(typeof(_IRawEvents), typeof(_IRawEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IRawEvents_Event
    {
        event _IRawEvents_EventReceivedEventHandler EventReceived;
    }
}

namespace Ixdalin.VideoSDK.Device
{
    using System.Runtime.InteropServices;
    using Ixdalin.VideoSDK.GCALib;
    using Ixdalin.VideoSDK.ONVIFLib;

    /// <summary>
    /// Coclass interface of the ONVIF device proxy that the device connector hands out for the ProgID
    /// "GCA.ONVIF.DeviceProxy": a device proxy (default interface IDeviceProxy, whose IID it carries)
    /// that also raises the raw ONVIF events of _IRawEvents.
    /// </summary>
    [ComImport]
    [Guid("6334CB61-79B5-4F92-A98F-30C017804F2D")]
    public interface OnvifDeviceProxy : IDeviceProxy, _IRawEvents_Event
    {
    }
}
