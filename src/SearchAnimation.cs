/*
 * Loops a pulse on each avatar sprite: it grows from zero, then fades while shrinking, and resets
 * each cycle. Start staggers the items by 0.6 s per index, so the sprites pulse in sequence.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SearchAnimation : MonoBehaviour
{
    [SerializeField]
    private List<tk2dBaseSprite> sprAvatars;

    private void Start()
    {
        int i = 0;

        foreach (var spr in sprAvatars)
        {
            spr.scale = Vector3.zero;

            // Each item keeps one random peak scale between 0.8 and 1 for all its cycles.
            StartCoroutine(AnimateItem(spr, 1f, Random.Range(.8f, 1f), i * 0.6f));

            ++i;
        }
    }

    IEnumerator AnimateItem(tk2dBaseSprite spr, float duration, float maxScale, float delay)
    {
        while (gameObject.activeSelf)
        {
            spr.scale = Vector3.zero;
            spr.color = Util.SetAlphaColor(spr, 1f);
            spr.DOScale(Vector3.one * maxScale, duration).SetDelay(delay);
            spr.DOFade(0f, duration).SetDelay(delay + duration + 0.2f);
            spr.DOScale(Vector3.one * 0.3f, duration).SetDelay(delay + duration + 0.2f);


            // With duration 1 and delay 0.6, the fade and shrink end at 0.6 + 1 + 0.2 + 1 = 2.8 s
            // and the cycle lasts 2.5 + 0.6 = 3.1 s, so the sprite rests briefly before the reset.
            yield return new WaitForSeconds(duration * 2.5f + delay);
        }
    }
}
