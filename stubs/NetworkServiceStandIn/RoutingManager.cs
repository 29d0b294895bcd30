// Stand-in for the network service's routing managers: they keep in memory the priority routing
// that their caller sets, and find the active entries among this machine's network interfaces.
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using KillerNetworkServiceLib;

namespace NetworkServiceStandIn
{
    public abstract class RoutingManager
    {
        private int[] priorities = new int[0];
        private int[] interfaceTypes = new int[0];
        private string[] macAddresses = new string[0];

        public void Clear()
        {
            priorities = new int[0];
            interfaceTypes = new int[0];
            macAddresses = new string[0];
        }

        public void GetPriorityRouting(bool bActive, out int[] ppArraylPriority, out int[] ppArrayNetworkInterfaceType, out string[] ppArrayNetworkInterfaceMACAddress)
        {
            List<int> active = Enumerable.Range(0, macAddresses.Length).ToList();
            if (bActive)
            {
                HashSet<string> machine = new HashSet<string>(NetworkInterface.GetAllNetworkInterfaces().Select(adapter => adapter.GetPhysicalAddress().ToString()).Where(address => address.Length > 0));
                active = active.Where(i => machine.Contains(Plain(macAddresses[i]))).ToList();
            }
            ppArraylPriority = active.Select(i => priorities[i]).ToArray();
            ppArrayNetworkInterfaceType = active.Select(i => interfaceTypes[i]).ToArray();
            ppArrayNetworkInterfaceMACAddress = active.Select(i => macAddresses[i]).ToArray();
        }

        public void SetPriorityRouting(int[] pArraylPriority, int[] pArrayNetworkInterfaceType, string[] pArrayNetworkInterfaceMACAddress)
        {
            priorities = pArraylPriority;
            interfaceTypes = pArrayNetworkInterfaceType;
            macAddresses = pArrayNetworkInterfaceMACAddress;
        }

        private static string Plain(string macAddress)
        {
            return new string(macAddress.Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
        }
    }

    public class RoutingManagerType1 : RoutingManager, IMultiInterfaceRoutingManagerType1
    {
    }

    public class RoutingManagerType2 : RoutingManager, IMultiInterfaceRoutingManagerType2
    {
        private int[] typeOrder = new int[0];

        public void GetTypeOrder(out int[] ppArrayNetworkInterfaceType)
        {
            ppArrayNetworkInterfaceType = typeOrder;
        }

        public void SetTypeOrder(int[] pArrayNetworkInterfaceType)
        {
            typeOrder = pArrayNetworkInterfaceType;
        }
    }
}
