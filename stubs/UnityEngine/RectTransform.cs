// Stand-in for Unity's UnityEngine.RectTransform (no Unity here): a Transform; AddComponent<RectTransform> replaces
// the object's plain Transform, keeping pose and links.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
    }
}
