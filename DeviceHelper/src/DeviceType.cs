/*
 * Unsigned codes: zero selects device description, one selects hardware ID.
 */
namespace DeviceHelper
{
    internal enum DeviceType : uint
    {
        SPDRP_DEVICEDESC = 0,
        SPDRP_HARDWAREID = 1
    }
}
