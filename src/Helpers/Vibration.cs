using UnityEngine;

namespace Helpers
{
    /// <summary>
    /// What the device can do to vibrate.
    /// </summary>
    public static class Vibration
    {
        public static bool HasVibrator()
        {
            return SystemInfo.supportsVibration;
        }
    }
}
