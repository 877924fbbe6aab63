// Scene NetworkGame: the multiplayer match.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public static partial class Scenes
{
    static void BuildNetworkGame()
    {
    }
}
