// Stand-in for tk2d's tk2dBaseSprite (no tk2d here): plain sprite state (colour, scale, sprite id); nothing renders.
// Not abstract (unlike tk2d) so the engine can fill missing references of this type.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dBaseSprite : MonoBehaviour
{
    // Sprites without a collection share one name list for their ids.
    static readonly List<tk2dSpriteDefinition> s_NoCollection = new List<tk2dSpriteDefinition>();

    public Color color { get; set; } = Color.white;
    public Vector3 scale { get; set; } = Vector3.one;
    public int spriteId { get; set; }
    public tk2dSpriteCollectionData Collection { get; set; }

    List<tk2dSpriteDefinition> Definitions => Collection != null ? Collection.spriteDefinitions : s_NoCollection;

    public tk2dSpriteDefinition CurrentSprite => spriteId >= 0 && spriteId < Definitions.Count ? Definitions[spriteId] : null;

    public int GetSpriteIdByName(string name) => tk2dSpriteCollectionData.IdOf(Definitions, name);

    public void SetSprite(int newSpriteId)
    {
        spriteId = newSpriteId;
    }

    public bool SetSprite(string spriteName)
    {
        spriteId = GetSpriteIdByName(spriteName);
        return true;
    }

    public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
    {
        Collection = newCollection;
        return SetSprite(spriteName);
    }
}
