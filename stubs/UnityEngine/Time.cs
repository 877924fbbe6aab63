// Stand-in for Unity's UnityEngine.Time (no Unity here): clock advanced by EngineLoop.Step at a fixed frame time.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            time += dt;
            deltaTime = dt;
            smoothDeltaTime = dt;
            frameCount++;
        }

        internal static void Reset()
        {
            time = deltaTime = smoothDeltaTime = 0f;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
        }
    }
}
