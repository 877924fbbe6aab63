using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Animates a group in or out: it scales between 90% and full size while its sprites and texts
/// fade. Show and Hide end when the animation has.
/// </summary>
public class AnimationController : MonoBehaviour
{
    #region EXPOSED
    public float duration = 0.3f;
    public tk2dBaseSprite[] sprites = new tk2dBaseSprite[0];
    public TextMeshPro[] texts = new TextMeshPro[0];
    #endregion

    private bool remembered;
    private Vector3 scale;
    private float[] spriteAlphas;
    private float[] textAlphas;

    public IEnumerator Show()
    {
        Remember();
        transform.DOKill(false);
        transform.localScale = scale * 0.9f;
        transform.DOScale(scale, duration).SetEase(Ease.OutBack);
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].color = sprites[i].SetAlphaColor(0f);
            sprites[i].DOFade(spriteAlphas[i], duration);
        }
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].color = texts[i].SetAlphaColor(0f);
            texts[i].DOFade(textAlphas[i], duration);
        }
        yield return new WaitForSeconds(duration);
    }

    public IEnumerator Hide()
    {
        Remember();
        transform.DOKill(false);
        transform.DOScale(scale * 0.9f, duration).SetEase(Ease.InBack);
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].DOFade(0f, duration);
        }
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].DOFade(0f, duration);
        }
        yield return new WaitForSeconds(duration);
    }

    /// <summary>
    /// The look the group has in the scene is the one Show returns to.
    /// </summary>
    private void Remember()
    {
        if (remembered)
        {
            return;
        }
        remembered = true;
        scale = transform.localScale;
        spriteAlphas = new float[sprites.Length];
        for (int i = 0; i < sprites.Length; i++)
        {
            spriteAlphas[i] = sprites[i].color.a;
        }
        textAlphas = new float[texts.Length];
        for (int i = 0; i < texts.Length; i++)
        {
            textAlphas[i] = texts[i].color.a;
        }
    }
}
