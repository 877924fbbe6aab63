// Stand-in for TextMesh Pro's TMPro.TextContainer and TextContainerAnchors (no TextMesh Pro here): the anchor is kept.
namespace TMPro
{
    public enum TextContainerAnchors { TopLeft, Top, TopRight, Left, Middle, Right, BottomLeft, Bottom, BottomRight, Custom }

    public class TextContainer
    {
        public TextContainerAnchors anchorPosition { get; set; } = TextContainerAnchors.Middle;
    }
}
