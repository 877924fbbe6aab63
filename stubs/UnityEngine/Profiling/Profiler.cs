// Stand-in for Unity's UnityEngine.Profiling.Profiler (no Unity here): the temp allocator size is only remembered.
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        static uint s_TempAllocatorSize = 4 * 1024 * 1024;

        public static void SetTempAllocatorRequestedSize(uint sizeInBytes) => s_TempAllocatorSize = sizeInBytes;
        public static uint GetTempAllocatorSize() => s_TempAllocatorSize;
    }
}
