// Stand-in for tk2d's tk2dUIScrollableArea (no tk2d here): content and visible lengths and the 0..1 scroll value are kept.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
    float value;

    public float ContentLength { get; set; }
    public float VisibleAreaLength { get; set; }

    public float Value
    {
        get { return value; }
        set { this.value = Mathf.Clamp01(value); }
    }
}
