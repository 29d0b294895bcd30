/*
 * Declares a second routing manager interface. It has the same first three members and DispIds as
 * IMultiInterfaceRoutingManagerType1, plus GetTypeOrder and SetTypeOrder. Because its Guid
 * differs, an object from GetMultiInterfaceRoutingManager can be cast to one of these interfaces
 * without supporting the other. Each cast is a separate QueryInterface and can fail on its own.
 */
namespace KillerNetworkServiceLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("4E2482E9-CA3F-45F9-AFB5-1E9178EF2C55"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface IMultiInterfaceRoutingManagerType2
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void GetPriorityRouting([In] bool bActive, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArraylPriority, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayNetworkInterfaceType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayNetworkInterfaceMACAddress);
        /// <summary>
        /// Writes priority, interface type and MAC address as three separate SAFEARRAYs, and
        /// nothing in the signature ties their lengths together.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void SetPriorityRouting([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] int[] pArraylPriority, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] int[] pArrayNetworkInterfaceType, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] string[] pArrayNetworkInterfaceMACAddress);
        /// <summary>
        /// Returns one SAFEARRAY of I4 interface types, converted to a managed int array.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void GetTypeOrder([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayNetworkInterfaceType);
        /// <summary>
        /// Takes the same kind of int array that GetTypeOrder returns, so a value read with
        /// GetTypeOrder can be reordered and passed back here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void SetTypeOrder([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] int[] pArrayNetworkInterfaceType);
    }
}
