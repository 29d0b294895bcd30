/*
 * Declares a COM dual interface for reading and editing boosted-group settings held by a native
 * object. Each action list is keyed either by an integer priority or by a category string, and
 * each key has Get, Set and Clear methods. GetBoostedGroupPriorityList and
 * GetBoostedGroupCategoryList return the keys to pass to those methods. All methods are
 * InternalCall: the runtime forwards each call to the native object and converts BSTR and
 * SAFEARRAY arguments to and from managed strings and arrays.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace KillerNetworkServiceLib
{
    /// <summary>
    /// ComImport with this Guid binds the interface to the native one by IID. Dual means calls can
    /// go through the vtable, whose slots follow declaration order, or through IDispatch using the
    /// DispIds, so reordering members or changing DispIds breaks one of those paths.
    /// </summary>
    [ComImport, Guid("395065BA-0BFC-4EB8-979A-81E5C6697D8B"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface IGroupBoostManager
    {
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void ClearBoostedGroups();
        /// <summary>
        /// Returns CPU usage as a 32-bit value and memory usage as a 64-bit value, and the native
        /// side fills two further int outputs as well.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoostedGroupActiveStastics(out int plCPUUsage, out long pi64MemoryUsage, out int plReserved1, out int plReserved2);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoostedGroupPriorityList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] out int[] ppArraylPriority);
        /// <summary>
        /// Returns four separate SAFEARRAYs of BSTR, I4, I4 and VARIANT_BOOL, and the marshaler
        /// turns each into a managed array, mapping VARIANT_BOOL to bool.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoostedGroupPriorityActionList([In] int lPriority, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] out string[] ppArrayServiceName, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] out int[] ppArrayServiceStartType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] out int[] ppArrayServiceState, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BOOL)] out bool[] ppArrayWait);
        /// <summary>
        /// Takes the same four arrays as inputs, and the interface itself does not check that their
        /// lengths match.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void SetBoostedGroupPriorityActionList([In] int lPriority, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] pArrayServiceName, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] pArrayServiceStartType, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] pArrayServiceState, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BOOL)] bool[] pArrayWait);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void ClearBoostedGroupPriorityActionList([In] int lPriority);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoostedGroupCategoryList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] out string[] ppArrayCategory);
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoostedGroupCategoryActionList([In, MarshalAs(UnmanagedType.BStr)] string bstrCategory, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] out string[] ppArrayServiceName, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] out int[] ppArrayServiceStartType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] out int[] ppArrayServiceState, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BOOL)] out bool[] ppArrayWait);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        void SetBoostedGroupCategoryActionList([In, MarshalAs(UnmanagedType.BStr)] string bstrCategory, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] pArrayServiceName, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] pArrayServiceStartType, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] pArrayServiceState, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BOOL)] bool[] pArrayWait);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        void ClearBoostedGroupCategoryActionList([In, MarshalAs(UnmanagedType.BStr)] string bstrCategory);
    }
}
