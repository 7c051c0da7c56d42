// Stand-in for the vibration plug-in: a device that prints how long it vibrates.
namespace Vibration
{
    public static class VibrateLib
    {
        public static void Vibrate(long milliseconds) => UnityEngine.Player.Print($"vibrate {milliseconds} ms");
    }
}
