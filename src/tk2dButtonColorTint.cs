/*
 * Press feedback that tints every listed sprite to pressedColor and back to normalColor, each
 * change tweened over 0.1 s.
 */
using DG.Tweening;
using UnityEngine;

public class tk2dButtonColorTint : ButtonAnim
{
    [SerializeField]
    Color normalColor = Color.white;

    /// <summary>
    /// The default dims to 79% grey at full alpha.
    /// </summary>
    [SerializeField]
    Color pressedColor = new Color(0.79f, 0.79f, 0.79f, 1.0f);

    protected override void SetClickedState()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            // Stops a tween still running from the opposite state, so the two tweens don't fight
            // over the colour.
            DOTween.Kill(sprites[i]);
            sprites[i].DOColor(pressedColor, 0.1f);
        }
    }

    protected override void SetNormalState()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            DOTween.Kill(sprites[i]);
            sprites[i].DOColor(normalColor, 0.1f);
        }
    }

}
