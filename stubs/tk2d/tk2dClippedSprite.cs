// Stand-in for tk2d's tk2dClippedSprite (no tk2d here): the normalised clip rectangle is kept, nothing renders.
using UnityEngine;

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Rect ClipRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
}
