// Stand-in for tk2d's tk2dSlicedSprite (no tk2d here): dimensions in pixels are kept, nothing renders.
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions { get; set; } = new Vector2(50f, 50f);
}
