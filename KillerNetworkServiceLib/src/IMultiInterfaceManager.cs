/*
 * Declares the COM entry point that returns a routing manager object chosen by an integer type,
 * marshaled as IDispatch and typed here as a plain object.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace KillerNetworkServiceLib
{
    [ComImport, Guid("8EFFA521-E949-4EC9-AEDC-7515F95107CA"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMultiInterfaceManager
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetMultiInterfaceRoutingManager([In] int lMultiInterfaceRoutingManagerType);
    }
}
