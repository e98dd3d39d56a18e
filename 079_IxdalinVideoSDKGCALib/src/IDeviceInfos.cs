/*
 * Exposes a native COM collection to .NET as IEnumerable, so callers can walk it with foreach. Its
 * only member, the redeclared GetEnumerator, reaches the native enumerator and converts it to a
 * .NET IEnumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VideoSDK.GCALib
{
    [ComImport]
    [Guid("FCCA7728-205D-4CF4-B491-54DF854C5632")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDeviceInfos : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard COM new-enum id, so late-bound callers reach the native
        /// IEnumVARIANT here, and the custom marshaler wraps it as an IEnumerator.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        new IEnumerator GetEnumerator();
    }
}
