/*
 * Draws one selectable panel item in an active or inactive look, and animates between the two,
 * with an optional notification badge. The inactive look moves the item to yPos, clips the
 * background from clipRegion, hides the label and shrinks the icon to 0.6 of scaleFactor. The
 * active look puts the item at y 0 with full clip, a visible label and the icon at 0.9. Init
 * applies a look at once, while AnimateActive and AnimateInactive tween to it over animDuration.
 */
using UnityEngine;
using DG.Tweening;
using SmartLocalization;
using TMPro;

public class ControlsPanelItem : MonoBehaviour
{
    #region EXPOSED
    /// <summary>
    /// Lower edge of the background clip rect in the inactive look; the rect keeps width and height
    /// 1.
    /// </summary>
    [SerializeField]
    private float clipRegion;
    [SerializeField]
    private float yPos;
    [SerializeField]
    private tk2dClippedSprite spriteBg;
    [SerializeField]
    private tk2dSprite spriteIcon;
    [SerializeField]
    private TextMeshPro text;
    [SerializeField]
    private tk2dSprite sprNotification;
    #endregion
    #region PRIVATE
    private bool isNotification;
    private float animDuration = 0.2f;
    /// <summary>
    /// Multiplies both icon sizes; for example, 2 gives 1.2 inactive and 1.8 active.
    /// </summary>
    public float scaleFactor = 1f;
    #endregion 

    #region PROPERTIES
    public bool IsNotification {
        get {
            return isNotification;
        }
    }
    #endregion 
    #region METHODS
    public void Init(bool active) {
        if(!active) {
            transform.localPosition = new Vector3(transform.localPosition.x, yPos, transform.localPosition.z);
            spriteBg.ClipRect = new Rect(0, clipRegion, 1, 1);
            text.color = Util.SetAlphaColor(text, 0f);
            spriteIcon.scale = Vector3.one * 0.6f * scaleFactor;
        }
        else {
            transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
            spriteBg.ClipRect = new Rect(0, 0, 1, 1);
            text.color = Util.SetAlphaColor(text, 1f);
            spriteIcon.scale = Vector3.one * 0.9f * scaleFactor;
        }
    }
    /// <summary>
    /// Showing stops any running shrink or pulse, pops the badge in from zero, then pulses it
    /// between 1 and 1.2 forever. Hiding kills that loop before shrinking. If no badge was shown,
    /// it is just deactivated.
    /// </summary>
    public void SetNotifiaction(bool active) {
        if(active) {
            isNotification = true;
            sprNotification.DOKill();
            sprNotification.gameObject.SetActive(true);
            sprNotification.scale = Vector3.zero;
            sprNotification.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
            sprNotification.DOScale(Vector3.one * 1.2f, 0.5f).SetDelay(0.15f).SetLoops(-1, LoopType.Yoyo);
        }
        else {
            if(isNotification) {
                sprNotification.DOKill();
                sprNotification.DOScale(Vector3.zero, 0.15f).OnComplete(() => {
                    sprNotification.gameObject.SetActive(false);
                });
            }
            else {
                sprNotification.gameObject.SetActive(false);
            }
            isNotification = false;
        }
    }
    /// <summary>
    /// Killing the text tweens first stops a half-done fade-in from running against this fade-out.
    /// The label fades out in half the move time, so it is gone before the item settles.
    /// </summary>
    public void AnimateInactive() {
        text.DOKill();
        transform.DOLocalMoveY(yPos, animDuration);
        DOTween.To(() => spriteBg.ClipRect, x => spriteBg.ClipRect = x, new Rect(0, clipRegion, 1, 1), animDuration);
        text.DOFade(0f, animDuration / 2f);
        spriteIcon.DOScale(Vector3.one * 0.6f * scaleFactor, animDuration);
    }
    public void AnimateActive() {
        text.DOKill();
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundCardChange);
        transform.DOLocalMoveY(0, animDuration);
        DOTween.To(() => spriteBg.ClipRect, x => spriteBg.ClipRect = x, new Rect(0, 0, 1, 1), animDuration);
        // The label waits out the first half of the move, then fades in over the second half, so
        // it appears as the item reaches its place.
        text.DOFade(1f, animDuration / 2f).SetDelay(animDuration / 2f);
        spriteIcon.DOScale(Vector3.one * 0.9f * scaleFactor, animDuration);
    }
    #endregion
}
