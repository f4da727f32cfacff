// Stand-in for Unity's SystemInfo: this machine is the device.
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return Environment.MachineName; }
        }
    }
}
