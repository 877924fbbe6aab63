using TMPro;
using UnityEngine;

/// <summary>
/// Small shared helpers. The SetAlphaColor overloads return a copy of the colour with a new alpha;
/// callers assign it back themselves.
/// </summary>
public static class Util
{
    public static Color SetAlphaColor(this tk2dBaseSprite sprite, float alpha)
    {
        return sprite.color.SetAlphaColor(alpha);
    }

    public static Color SetAlphaColor(this TextMeshPro text, float alpha)
    {
        return text.color.SetAlphaColor(alpha);
    }

    public static Color SetAlphaColor(this Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }

    /// <summary>
    /// Text of the About dialog.
    /// </summary>
    public static string GetCreditsText()
    {
        return "Version " + Common.BundleVersion + "\n\n"
            + "Made with Unity, DOTween, TextMesh Pro and 2D Toolkit.";
    }
}
