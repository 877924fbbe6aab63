// Stand-in for tk2d's tk2dRuntime.TileMap namespace (no tk2d here): src only imports it.
namespace tk2dRuntime.TileMap
{
    internal static class Placeholder
    {
    }
}
