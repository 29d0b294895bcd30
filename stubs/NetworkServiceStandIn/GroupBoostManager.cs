// Stand-in for the network service, the Windows service that implements these COM interfaces;
// it keeps in memory what its caller sets and measures this machine's processes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using KillerNetworkServiceLib;

namespace NetworkServiceStandIn
{
    public class GroupBoostManager : IGroupBoostManager
    {
        private class ActionList
        {
            public string[] ServiceName = new string[0];
            public int[] ServiceStartType = new int[0];
            public int[] ServiceState = new int[0];
            public bool[] Wait = new bool[0];
        }

        private readonly SortedDictionary<int, ActionList> priorities = new SortedDictionary<int, ActionList>();
        private readonly SortedDictionary<string, ActionList> categories = new SortedDictionary<string, ActionList>();

        public void ClearBoostedGroups()
        {
            priorities.Clear();
            categories.Clear();
        }

        public void GetBoostedGroupActiveStastics(out int plCPUUsage, out long pi64MemoryUsage, out int plReserved1, out int plReserved2)
        {
            IEnumerable<string> names = priorities.Values.Concat(categories.Values).SelectMany(list => list.ServiceName).Distinct();
            DateTime now = DateTime.Now;
            DateTime firstStart = now;
            TimeSpan used = TimeSpan.Zero;
            pi64MemoryUsage = 0;
            foreach (Process process in names.SelectMany(name => Process.GetProcessesByName(name)))
            {
                try
                {
                    used += process.TotalProcessorTime;
                    pi64MemoryUsage += process.WorkingSet64;
                    if (process.StartTime < firstStart)
                    {
                        firstStart = process.StartTime;
                    }
                }
                catch (InvalidOperationException)
                {
                }
            }
            double machineTime = (now - firstStart).TotalMilliseconds * Environment.ProcessorCount;
            plCPUUsage = machineTime > 0 ? (int)Math.Round(100 * used.TotalMilliseconds / machineTime) : 0;
            plReserved1 = 0;
            plReserved2 = 0;
        }

        public void GetBoostedGroupPriorityList(out int[] ppArraylPriority)
        {
            ppArraylPriority = priorities.Keys.ToArray();
        }

        public void GetBoostedGroupPriorityActionList(int lPriority, out string[] ppArrayServiceName, out int[] ppArrayServiceStartType, out int[] ppArrayServiceState, out bool[] ppArrayWait)
        {
            Read(priorities, lPriority, out ppArrayServiceName, out ppArrayServiceStartType, out ppArrayServiceState, out ppArrayWait);
        }

        public void SetBoostedGroupPriorityActionList(int lPriority, string[] pArrayServiceName, int[] pArrayServiceStartType, int[] pArrayServiceState, bool[] pArrayWait)
        {
            priorities[lPriority] = new ActionList { ServiceName = pArrayServiceName, ServiceStartType = pArrayServiceStartType, ServiceState = pArrayServiceState, Wait = pArrayWait };
        }

        public void ClearBoostedGroupPriorityActionList(int lPriority)
        {
            priorities.Remove(lPriority);
        }

        public void GetBoostedGroupCategoryList(out string[] ppArrayCategory)
        {
            ppArrayCategory = categories.Keys.ToArray();
        }

        public void GetBoostedGroupCategoryActionList(string bstrCategory, out string[] ppArrayServiceName, out int[] ppArrayServiceStartType, out int[] ppArrayServiceState, out bool[] ppArrayWait)
        {
            Read(categories, bstrCategory, out ppArrayServiceName, out ppArrayServiceStartType, out ppArrayServiceState, out ppArrayWait);
        }

        public void SetBoostedGroupCategoryActionList(string bstrCategory, string[] pArrayServiceName, int[] pArrayServiceStartType, int[] pArrayServiceState, bool[] pArrayWait)
        {
            categories[bstrCategory] = new ActionList { ServiceName = pArrayServiceName, ServiceStartType = pArrayServiceStartType, ServiceState = pArrayServiceState, Wait = pArrayWait };
        }

        public void ClearBoostedGroupCategoryActionList(string bstrCategory)
        {
            categories.Remove(bstrCategory);
        }

        private static void Read<TKey>(SortedDictionary<TKey, ActionList> lists, TKey key, out string[] serviceName, out int[] serviceStartType, out int[] serviceState, out bool[] wait)
        {
            ActionList list;
            if (!lists.TryGetValue(key, out list))
            {
                list = new ActionList();
            }
            serviceName = list.ServiceName;
            serviceStartType = list.ServiceStartType;
            serviceState = list.ServiceState;
            wait = list.Wait;
        }
    }
}
