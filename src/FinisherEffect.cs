/*
 * Plays a short flash on a set of sprites. Each sprite is shown at full size in spriteColor with
 * zero alpha, then fades in, shrinks to 0.8 and fades out, 0.2 s per step. Show kills the previous
 * sequences first, so calling it again restarts every sprite. Only the first sequence gets the
 * callback that hides all sprites, since every sequence has the same 0.6 s length.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class FinisherEffect : MonoBehaviour
{
    [SerializeField]
    private tk2dBaseSprite[] sprites;

    [SerializeField]
    private Color spriteColor;

    private List<Sequence> sequences = new List<Sequence>();

    private void Awake()
    {
    }

    public void Show()
    {
        foreach (var seq in sequences)
        {
            seq.Kill();
        }

        sequences.Clear();

        var callbackAdded = false;
        foreach (var sprite in sprites)
        {
            sprite.gameObject.SetActive(true);
            sprite.scale = Vector3.one;
            sprite.color = new Color(spriteColor.r, spriteColor.g, spriteColor.b, 0f);

            var seq = DOTween.Sequence();
            seq.Append(sprite.DOFade(1f, 0.2f)).Append(sprite.DOScale(Vector3.one * 0.8f, 0.2f))
                .Append(sprite.DOFade(0f, 0.2f));

            if (!callbackAdded)
            {
                callbackAdded = true;
                seq.AppendCallback(OnSequenceCompleted);
            }

            sequences.Add(seq);
        }
    }

    private void OnSequenceCompleted()
    {
        foreach (var sprite in sprites)
        {
            sprite.gameObject.SetActive(false);
        }
    }
}
