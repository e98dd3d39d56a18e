/*
 * Exposes a native certificate collection so that managed code can enumerate it with foreach,
 * through one restricted GetEnumerator member.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    using Ixdalin.VideoSDK.Device;
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("D03C333F-70D1-4501-BAC1-ED4DD1F751F9")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface ICertificates : System.Collections.IEnumerable
    {
        
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM. The custom marshaler turns the native
        /// IEnumVARIANT into an IEnumerator, and FRestricted marks the member restricted in the
        /// type library while foreach still reaches it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        new System.Collections.IEnumerator GetEnumerator();
    }
}
