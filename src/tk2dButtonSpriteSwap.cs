/*
 * Press feedback that swaps every listed sprite between two sprite names from its tk2d collection.
 */
using UnityEngine;

public class tk2dButtonSpriteSwap : ButtonAnim
{
    [SerializeField]
    private string normalSprite = "buton_google_off";

    [SerializeField]
    private string pressedSprite = "buton_google_on";

    protected override void SetClickedState()
    {
        for(int i = 0; i < sprites.Length; i++)
        {
            sprites[i].SetSprite(pressedSprite);
        }
    }

    protected override void SetNormalState()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].SetSprite(normalSprite);
        }
    }
}
