// Stand-in for Unity's SystemInfo: this machine as a desktop device.
namespace UnityEngine
{
    public class SystemInfo
    {
        public static string deviceModel = "Desktop";
        public static string deviceUniqueIdentifier = System.Environment.MachineName;
    }
}
