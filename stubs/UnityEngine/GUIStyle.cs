// Stand-in for Unity's UnityEngine.GUIStyle (no Unity here): OnGUI is never called, so a style carries nothing.
namespace UnityEngine
{
    public class GUIStyle
    {
    }
}
