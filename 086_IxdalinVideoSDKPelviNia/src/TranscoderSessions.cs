namespace Ixdalin.VideoSDK.PelviNia {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of the transcoder's session collection, written as the type-library importer
    /// writes it. The main part of the type library (its default interface and members) is not in
    /// these sources, so only the event part is declared. IID not in these sources: a placeholder that
    /// must be replaced by the registered type library's value before use on Windows.
    /// </summary>
    [ComImport]
    [Guid("B7C6B13A-142F-4802-B9CD-816D26DD642D")]
    public interface TranscoderSessions : _ITranscoderSessionsEvents_Event {
    }

    [ComEventInterface(typeof(_ITranscoderSessionsEvents), typeof(_ITranscoderSessionsEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ITranscoderSessionsEvents_Event {
        event _ITranscoderSessionsEvents_AvailabilityChangedEventHandler AvailabilityChanged;
    }
}
