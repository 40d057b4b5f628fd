using UnityEngine;

namespace Obmelia.Common
{
    public static class ObmeliaConst
    {
        // Root of the files the game writes
        public static string ROOTDIRECTORY => Application.persistentDataPath;
    }
}
