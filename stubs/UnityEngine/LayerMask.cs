// Stand-in for Unity's UnityEngine.LayerMask (no Unity here): layer names come from a fixed table (the project's layers).
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] s_Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "DotsCollision"
        };

        public static int NameToLayer(string layerName) => System.Array.IndexOf(s_Names, layerName);
    }
}
