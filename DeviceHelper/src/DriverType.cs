/*
 * Unsigned codes: zero means no driver, one class, two compatible.
 */
namespace DeviceHelper
{
    internal enum DriverType : uint
    {
        SPDIT_CLASSDRIVER = 1,
        SPDIT_COMPATDRIVER = 2,
        SPDIT_NODRIVER = 0
    }
}
