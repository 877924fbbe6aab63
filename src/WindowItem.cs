/*
 * Animates a floating item. Show drops it in from y 6.3 to 1.81 with a slight overshoot and starts
 * an endless gentle rock. Hide lifts it back out and deactivates it.
 */
using DG.Tweening;
using UnityEngine;

public class WindowItem : MonoBehaviour
{
    public void InitHidden()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.localPosition = new Vector3(transform.localPosition.x, 6.3f, transform.localPosition.z);
        transform.DOLocalMoveY(1.81f, 0.25f).SetEase(Ease.OutBack);


        transform.localRotation = Quaternion.Euler(0, 0, -1.5f);
        // Rocks from −1.5° to 1.5° over 2 s and back, forever.
        transform.DORotate(new Vector3(0, 0, 1.5f), 2f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }

    public void Hide()
    {
        // Kills the rocking and any unfinished drop on this transform before the exit tween
        // starts.
        DOTween.Kill(transform);
        transform.DOLocalMoveY(6.3f, 0.25f).SetEase(Ease.InBack).OnComplete( () => {
            gameObject.SetActive(false);
        });
    }
}
