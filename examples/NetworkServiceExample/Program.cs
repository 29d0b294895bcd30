/*
 * Configures a group boost manager and a multi-interface manager from the command line, then
 * prints back what each reports. The first argument is a comma-separated list of names and the
 * second a comma-separated list of MAC addresses. Both are required, and a missing one throws
 * IndexOutOfRangeException. The names go to one priority and one category, and the addresses go to
 * both routing managers in the order given.
 */
using System;
using System.Linq;
using KillerNetworkServiceLib;
using NetworkServiceStandIn;

namespace NetworkServiceExample
{
    internal class Program
    {
        static void Main(string[] args)
        {
            string[] names = args[0].Split(',');
            string[] macAddresses = args[1].Split(',');

            IGroupBoostManager boost = new GroupBoostManager();
            // Every name gets the same three action values, so the four arrays stay equal in
            // length and line up by index.
            int[] startTypes = names.Select(name => 2).ToArray();
            int[] states = names.Select(name => 4).ToArray();
            bool[] waits = names.Select(name => false).ToArray();
            boost.SetBoostedGroupPriorityActionList(1, names, startTypes, states, waits);
            boost.SetBoostedGroupCategoryActionList("Gaming", names, startTypes, states, waits);

            int[] priorities;
            string[] categories;
            boost.GetBoostedGroupPriorityList(out priorities);
            boost.GetBoostedGroupCategoryList(out categories);
            Console.WriteLine("Priorities: " + string.Join(", ", priorities));
            Console.WriteLine("Categories: " + string.Join(", ", categories));

            string[] readNames;
            int[] readStartTypes;
            int[] readStates;
            bool[] readWaits;
            boost.GetBoostedGroupPriorityActionList(1, out readNames, out readStartTypes, out readStates, out readWaits);
            // The loop indexes the other three arrays by the count of names, so it relies on all
            // four returned arrays having one length.
            for (int i = 0; i < readNames.Length; i++)
            {
                Console.WriteLine("Priority 1: " + readNames[i] + " start type " + readStartTypes[i] + ", state " + readStates[i] + ", wait " + readWaits[i]);
            }

            int cpu;
            long memory;
            int reserved1;
            int reserved2;
            boost.GetBoostedGroupActiveStastics(out cpu, out memory, out reserved1, out reserved2);
            Console.WriteLine("CPU " + cpu + " %, memory " + memory + " bytes");

            boost.ClearBoostedGroupPriorityActionList(1);
            boost.GetBoostedGroupPriorityList(out priorities);
            Console.WriteLine("Priorities after clearing 1: " + string.Join(", ", priorities));

            IMultiInterfaceManager manager = new MultiInterfaceManager();
            // An explicit cast throws InvalidCastException if the returned object lacks the
            // interface, while a null result passes the cast and fails at first use.
            IMultiInterfaceRoutingManagerType1 type1 = (IMultiInterfaceRoutingManagerType1)manager.GetMultiInterfaceRoutingManager(1);
            IMultiInterfaceRoutingManagerType2 type2 = (IMultiInterfaceRoutingManagerType2)manager.GetMultiInterfaceRoutingManager(2);
            // Priorities follow the order of the addresses, so three addresses get 1, 2 and 3.
            int[] routingPriorities = Enumerable.Range(1, macAddresses.Length).ToArray();
            int[] interfaceTypes = macAddresses.Select(address => 1).ToArray();
            type1.SetPriorityRouting(routingPriorities, interfaceTypes, macAddresses);
            type2.SetPriorityRouting(routingPriorities, interfaceTypes, macAddresses);
            type2.SetTypeOrder(new[] { 2, 1 });

            PrintRouting("Type 1 configured", type1.GetPriorityRouting, false);
            PrintRouting("Type 1 active", type1.GetPriorityRouting, true);
            PrintRouting("Type 2 configured", type2.GetPriorityRouting, false);
            PrintRouting("Type 2 active", type2.GetPriorityRouting, true);
            int[] typeOrder;
            type2.GetTypeOrder(out typeOrder);
            Console.WriteLine("Type 2 type order: " + string.Join(", ", typeOrder));
        }

        /// <summary>
        /// A custom delegate is needed because Func and Action cannot declare out parameters, and
        /// the GetPriorityRouting method groups convert to it.
        /// </summary>
        private delegate void GetRouting(bool active, out int[] priorities, out int[] interfaceTypes, out string[] macAddresses);

        private static void PrintRouting(string title, GetRouting getRouting, bool active)
        {
            int[] priorities;
            int[] interfaceTypes;
            string[] macAddresses;
            getRouting(active, out priorities, out interfaceTypes, out macAddresses);
            Console.WriteLine(title + ":");
            for (int i = 0; i < priorities.Length; i++)
            {
                Console.WriteLine("  priority " + priorities[i] + ", type " + interfaceTypes[i] + ", " + macAddresses[i]);
            }
        }
    }
}
