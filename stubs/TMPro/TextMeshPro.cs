// Stand-in for TextMesh Pro's TMPro.TextMeshPro (no TextMesh Pro here): plain text state; setting text just stores it, nothing renders. Each carries a Renderer, as in Unity.
using UnityEngine;

namespace TMPro
{
    [RequireComponent(typeof(Renderer))]
    public class TextMeshPro : MonoBehaviour
    {
        TextContainer container;

        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public float fontSize { get; set; } = 36f;
        public TextAlignmentOptions alignment { get; set; }
        public TextContainer textContainer => container ?? (container = new TextContainer());
    }
}
