// Stand-in for tk2d's tk2dSpriteCollectionData and tk2dSpriteDefinition (no tk2d here): a list of sprite names; a name asked for is added if missing.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition>();

    public int GetSpriteIdByName(string name) => IdOf(spriteDefinitions, name);

    internal static int IdOf(List<tk2dSpriteDefinition> defs, string name)
    {
        int id = defs.FindIndex(d => d.name == name);
        if (id >= 0) return id;
        defs.Add(new tk2dSpriteDefinition { name = name });
        return defs.Count - 1;
    }
}
