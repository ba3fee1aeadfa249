// Stand-in for UnityEngine.SystemInfo: facts about the machine, from the .NET runtime.
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceName => Environment.MachineName;
    }
}
