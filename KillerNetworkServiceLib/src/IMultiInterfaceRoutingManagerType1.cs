/*
 * Declares a COM dual interface for reading, replacing and clearing priority routing over network
 * interfaces. Each rule is given as three separate arrays: priority, interface type and MAC
 * address string. Callers get an instance from GetMultiInterfaceRoutingManager and cast it. The
 * cast makes the runtime query the native object for this Guid and throws InvalidCastException if
 * the object does not support it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace KillerNetworkServiceLib
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible), Guid("04FEDAC1-06C7-4582-BB55-6D06DB5A2885")]
    public interface IMultiInterfaceRoutingManagerType1
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
        /// <summary>
        /// The bool bActive is an input, and the three outputs come back as SAFEARRAYs of I4, I4
        /// and BSTR, converted to managed arrays.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void GetPriorityRouting([In] bool bActive, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] out int[] ppArraylPriority, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] out int[] ppArrayNetworkInterfaceType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] out string[] ppArrayNetworkInterfaceMACAddress);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void SetPriorityRouting([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] pArraylPriority, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] pArrayNetworkInterfaceType, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] pArrayNetworkInterfaceMACAddress);
    }
}
