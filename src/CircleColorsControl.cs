using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Colour sections of the circle. Layer 1 is the rim the dots land on: its colours split the circle
/// into equal sections, section i starting colorRottDiff + i * 360 / count degrees counter-clockwise
/// from the circle's bottom point. Layer 2 and the decors are drawn only.
/// </summary>
public class CircleColorsControl : MonoBehaviour
{
    [SerializeField]
    private tk2dSprite[] partsLayer1;
    [SerializeField]
    private tk2dSprite[] partsLayer2;
    [SerializeField]
    private tk2dSprite[] decors;

    private List<int> colors;
    private float colorRottDiff;

    public void Init(Circle.Pattern pattern, List<int> colorsLayer1, float colorRottDiff, Circle.Pattern pattern2,
                     List<int> colorsLayer2, float colorRottDiff2, List<CircleImgDecor> circleImgDecors)
    {
        colors = colorsLayer1;
        this.colorRottDiff = colorRottDiff;

        InitLayer(partsLayer1, colorsLayer1, colorRottDiff);
        InitLayer(partsLayer2, colorsLayer2, colorRottDiff2);

        for (int i = 0; i < decors.Length; i++)
        {
            if (circleImgDecors != null && i < circleImgDecors.Count)
            {
                decors[i].gameObject.SetActive(true);
                decors[i].SetSprite(circleImgDecors[i].spriteName);
                decors[i].transform.localPosition = circleImgDecors[i].position;
                decors[i].color = circleImgDecors[i].color;
            }
            else
                decors[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each part is one section sprite, turned to the start of its section.
    /// </summary>
    private void InitLayer(tk2dSprite[] parts, List<int> layerColors, float rottDiff)
    {
        for (int i = 0; i < parts.Length; i++)
        {
            if (i < layerColors.Count)
            {
                parts[i].gameObject.SetActive(true);
                parts[i].transform.localEulerAngles = new Vector3(0, 0, rottDiff + i * 360f / layerColors.Count);
                parts[i].color = DataController.GameColors.GetColorByName(layerColors[i]);
            }
            else
                parts[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Colour of the layer 1 section under the point diff degrees clockwise from the landing point
    /// (the bottom of the circle), at the circle's current rotation. For example, with the circle
    /// turned by 30, diff 0 reads the section at -30 on the circle.
    /// </summary>
    public int GetCurrentColor(float diff)
    {
        float angle = (-(transform.eulerAngles.z + diff) - colorRottDiff) % 360f;
        if (angle < 0)
            angle += 360f;
        int idx = (int)(angle / (360f / colors.Count));
        if (idx >= colors.Count)
            idx = colors.Count - 1;
        return colors[idx];
    }
}
