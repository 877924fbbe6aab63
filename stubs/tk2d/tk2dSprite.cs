// Stand-in for tk2d's tk2dSprite (no tk2d here).
public class tk2dSprite : tk2dBaseSprite
{
}
