// Stand-in for Unity's Standard Assets, which are not on this machine: cross-platform input reads the
// engine's input, as it does on a standalone build.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name) => UnityEngine.Input.GetButtonDown(name);
    }
}

namespace UnityStandardAssets.Utility
{
    // Named by a using in ForcedReset; nothing of it is called.
    public static class Placeholder { }
}
