// Stand-in for TextMesh Pro's TMPro.TextAlignmentOptions (no TextMesh Pro here): the values src/ names, numbered as in TMP.
namespace TMPro
{
    public enum TextAlignmentOptions
    {
        MidlineLeft = 0x1001,
        MidlineRight = 0x1004
    }
}
