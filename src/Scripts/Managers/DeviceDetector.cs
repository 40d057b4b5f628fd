using System;

namespace Obmelia
{
    // The platform the game runs on (mobile platforms get the touch controller and a fixed resolution).
    public static class DeviceDetector
    {
        public static bool IsIOS => OperatingSystem.IsIOS();
        public static bool IsAndroid => OperatingSystem.IsAndroid();
    }
}
