/*
 * Bit flags with distinct power-of-two values, so members combine by bitwise OR.
 */
namespace DeviceHelper
{
    using System;

    [Flags]
    internal enum DIGetClassFlags : uint
    {
        DIGCF_DEFAULT = 1,
        DIGCF_PRESENT = 2,
        DIGCF_ALLCLASSES = 4,
        DIGCF_PROFILE = 8,
        DIGCF_DEVICEINTERFACE = 0x10
    }
}
