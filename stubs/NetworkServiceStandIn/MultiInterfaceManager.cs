// Stand-in for the network service's multi-interface manager: it hands out one in-memory
// routing manager per type.
using KillerNetworkServiceLib;

namespace NetworkServiceStandIn
{
    public class MultiInterfaceManager : IMultiInterfaceManager
    {
        private readonly RoutingManagerType1 type1 = new RoutingManagerType1();
        private readonly RoutingManagerType2 type2 = new RoutingManagerType2();

        public object GetMultiInterfaceRoutingManager(int lMultiInterfaceRoutingManagerType)
        {
            switch (lMultiInterfaceRoutingManagerType)
            {
                case 1:
                    return type1;
                case 2:
                    return type2;
                default:
                    return null;
            }
        }
    }
}
