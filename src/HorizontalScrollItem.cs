/*
 * Base for scroller panels: subclasses fill their content in Init, and the base fades top and
 * bottom mask sprites as the tk2d scroll area moves. OnScrollValueChanged shows the top mask once
 * the scroll value is above 0 and the bottom mask while it is below 1. It calls AnimMask only when
 * a mask's active state has to change.
 */
using DG.Tweening;
using UnityEngine;

public abstract class HorizontalScrollItem : MonoBehaviour
{
    [SerializeField]
    protected tk2dUIScrollableArea scroll;

    [SerializeField]
    protected tk2dBaseSprite maskTop;
    [SerializeField]
    protected tk2dBaseSprite maskBot;

    public abstract void Init(int numberData);

    public virtual void HideAnim()
    {
        maskBot.gameObject.SetActive(false);
    }

    public virtual void OnScrollValueChanged()
    {
        if (scroll.Value > 0)
        {
            if (!maskTop.gameObject.activeSelf) AnimMask(maskTop, true);
        }
        else
        {
            if (maskTop.gameObject.activeSelf) AnimMask(maskTop, false);
        }

        
        if (scroll.Value < 1)
        {
            if (!maskBot.gameObject.activeSelf) AnimMask(maskBot, true);
        }
        else
        {
            if (maskBot.gameObject.activeSelf) AnimMask(maskBot, false);
        }
    }

    protected void AnimMask(tk2dBaseSprite maskObj, bool show)
    {
        if(show)
        {
            maskObj.gameObject.SetActive(true);
            // Killing running fades first stops a pending hide from deactivating a mask that is
            // being shown again.
            DOTween.Kill(maskObj);
            maskObj.color = maskObj.SetAlphaColor(0f);
            maskObj.DOFade(1, 0.1f);
        }
        else
        {
            DOTween.Kill(maskObj);
            maskObj.DOFade(0, 0.1f).OnComplete(delegate
            {
                maskObj.gameObject.SetActive(false);
                return;
            });
        }
    }
}
