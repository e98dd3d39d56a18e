// Types of the DVR proxy's COM type library (Interop.DVRProxyInterfaces) that the proxy
// implements or hands to its COM clients, declared in tlbimp style from their callers. IIDs that
// are not in these sources are fresh GUIDs and marked so.
namespace Interop.DVRProxyInterfaces
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>Win32 SYSTEMTIME, as the time zone calls return it.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct _SYSTEMTIME
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;
    }

    /// <summary>Name/value field of an application-data query (IID not in these sources).</summary>
    [ComImport, Guid("0C7E2A51-4B7D-4E0B-9F2C-2D6B1E8A3C41"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface AppDataField : Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IAppDataField
    {
    }

    /// <summary>Receives the devices that a UPnP device finder found (IID not in these sources).</summary>
    [ComImport, Guid("7A0D6E33-92B1-4C7E-8E5A-3F1B2C9D4E52"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IUPnPDeviceFinderSink
    {
        [DispId(1)]
        void NewDeviceFound([In, MarshalAs(UnmanagedType.BStr)] string ipAddress, [In, MarshalAs(UnmanagedType.BStr)] string modelDescription, [In, MarshalAs(UnmanagedType.BStr)] string modelName);
    }

    /// <summary>UPnP device search (IID not in these sources).</summary>
    [ComImport, Guid("3E5C8B14-6D2A-4F9B-A1C7-5B8E0D2F6A63"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IUPnPDeviceFinder
    {
        [DispId(1)]
        void Start([In, MarshalAs(UnmanagedType.BStr)] string urnMatchFilter);
        [DispId(2)]
        void Stop();
        [DispId(3)]
        void AddEventSink([In, MarshalAs(UnmanagedType.Interface)] IUPnPDeviceFinderSink eventSink);
        [DispId(4)]
        void RemoveEventSink([In, MarshalAs(UnmanagedType.Interface)] IUPnPDeviceFinderSink eventSink);
    }

    /// <summary>The sink of a DVR search session's results (IID not in these sources).</summary>
    [ComImport, Guid("9B1F4D27-0E6C-4A8D-B3F5-1C2E7A9D0B74"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDVRSearchSessionEvents
    {
        void Progress([In] int progress);
        void TimelineAvailable([In] int searchType, [In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.MediaDatabase.Timeline timeline);
        void TrackAvailable([In] int searchType, [In] int id, [In, MarshalAs(UnmanagedType.BStr)] string name, [In] DateTime startTime, [In] DateTime endTime, [In, MarshalAs(UnmanagedType.Interface)] Ixdalin.VideoSDK.GCALib.IMediaDatabase mediaDatabase, [In, MarshalAs(UnmanagedType.BStr)] string sourceUrl);
    }

    /// <summary>
    /// Encrypts user name and password for the DVR service (coclass E9F7D457-6DF5-441C-89BF-D808DFB67D65,
    /// created by CLSID; interface IID not in these sources).
    /// </summary>
    [ComImport, Guid("4D2B7E86-1A3C-4F5E-9B0D-6E8F2A1C3B95"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Encryptor
    {
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Encrypt([In, MarshalAs(UnmanagedType.BStr)] string plainText);
    }
}
