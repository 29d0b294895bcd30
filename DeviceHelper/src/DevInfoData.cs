/*
 * Interop record laid out byte-packed in declared order; reserved pointer width follows process
 * bitness.
 */
namespace DeviceHelper
{
    using System;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct DevInfoData
    {
        public int size;
        public Guid classGuid;
        public uint devInst;
        private IntPtr reserved;
    }
}
