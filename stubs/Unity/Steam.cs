// Stands in for the Steam client (Steamworks.NET and its SteamManager script): Steam is never running,
// no achievement is read or stored.
public class SteamManager : UnityEngine.MonoBehaviour
{
    public static bool Initialized { get { return false; } }
}

namespace Steamworks
{
    public static class SteamUserStats
    {
        public static bool GetAchievement(string pchName, out bool pbAchieved) { pbAchieved = false; return false; }
        public static bool SetAchievement(string pchName) { return false; }
        public static bool StoreStats() { return false; }
    }
}
