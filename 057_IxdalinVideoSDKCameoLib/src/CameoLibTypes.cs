// Types of the CameoLib type library that the declarations in this folder and the ActiveX wrapper
// in 072 name but that were not declared; written as the type-library importer writes them, with
// only the members that callers use. IIDs marked "IID not in these sources" are placeholders and
// must be replaced by the registered type library's values before use against the control on
// Windows.
namespace Ixdalin.VideoSDK.CameoLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A tracked scene object. IID not in these sources.
    /// </summary>
    [ComImport]
    [Guid("96504601-83DD-4C99-8CCE-67309D746E7A")]
    [TypeLibType(4160)]
    public interface IObject
    {
    }

    [ComImport]
    [Guid("ACF365A9-F452-4CD5-8FAC-35658E3E686B")]
    [CoClass(typeof(ObjectsClass))]
    public interface Objects : IObjects
    {
    }

    [ComImport]
    [Guid("0EFCD6A5-535D-4348-ACF1-27346DD30000")]
    [CoClass(typeof(CameoOverlayClass))]
    public interface CameoOverlay : ICameoOverlay
    {
    }

    /// <summary>
    /// File format of _ICameoOverlay.CaptureSingleFrame; its values are not in these sources.
    /// </summary>
    public enum ImageFormatEnum
    {
    }

    /// <summary>
    /// Kind of mouse action reported by _ICameoEvents.MouseAction; values not in these sources.
    /// </summary>
    public enum MouseEventEnum
    {
    }

    /// <summary>
    /// Kind of key action reported by _ICameoEvents.KeyAction; values not in these sources.
    /// </summary>
    public enum KeyEventEnum
    {
    }

    /// <summary>
    /// Video status reported by _ICameoEvents.VideoStatus; values not in these sources.
    /// </summary>
    public enum VideoStatusEnum
    {
    }

    /// <summary>
    /// Information object passed with _ICameoEvents.InformationChanged. IID not in these sources.
    /// </summary>
    [ComImport]
    [Guid("89285ABF-E48E-45D4-BBC2-B748FC269CE8")]
    [TypeLibType(4160)]
    public interface CameoInformation
    {
    }

    /// <summary>
    /// Source interface of the Cameo control; the ActiveX wrapper's AxCameoEventMulticaster
    /// implements it. IID not in these sources.
    /// </summary>
    [ComImport]
    [Guid("BF677B68-295B-4EC3-9DDB-BCB36ED6F362")]
    [InterfaceType(2)]
    [TypeLibType(4096)]
    public interface _ICameoEvents
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MouseAction([In()] MouseEventEnum evt, [In()] int wParam, [In()] int lParam);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void VideoStatus([In()] VideoStatusEnum status, [In()] [MarshalAs(UnmanagedType.Struct)] object param1, [In()] [MarshalAs(UnmanagedType.Struct)] object param2);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InformationChanged([In()] [MarshalAs(UnmanagedType.Interface)] CameoInformation pInfo);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void KeyAction([In()] KeyEventEnum evt, [In()] ulong wParam, [In()] ulong lParam);
    }

    [ComEventInterface(typeof(_IObjectTrackerEvents), typeof(_IObjectTrackerEvents_EventProvider))]
    [TypeLibType(16)]
    [ComVisible(false)]
    public interface _IObjectTrackerEvents_Event
    {
        event _IObjectTrackerEvents_ObjectTrackedEventHandler ObjectTracked;

        event _IObjectTrackerEvents_ObjectUntrackedEventHandler ObjectUntracked;

        event _IObjectTrackerEvents_ObjectLostEventHandler ObjectLost;
    }
}
