// Stand-in for Unity's UnityEngine.SystemInfo and QualitySettings (no Unity here): settable device facts.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static int graphicsMemorySize { get; set; } = 1024;
    }

    public static class QualitySettings
    {
        public static int masterTextureLimit { get; set; }
    }
}
