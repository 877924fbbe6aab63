using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The palette: a colour number is an index into colors. Colours listed in darkLabels are light
/// enough to need a dark number on them.
/// </summary>
[Serializable]
public class GameColors
{
    public List<Color> colors;
    public List<int> darkLabels;

    public Color GetColorByName(int color)
    {
        return colors[color];
    }

    public bool IsDarkLabel(int color)
    {
        return darkLabels.Contains(color);
    }

    /// <summary>
    /// One of the first count colours.
    /// </summary>
    public int GetRandomColor(int count)
    {
        return UnityEngine.Random.Range(0, count);
    }
}
