/*
 * Makes an element pulse again and again with DOTween. After an initial wait of startDelay
 * seconds, each idle gap of delayBetween seconds starts one pulse that grows to endScale and
 * shrinks back to startScale. Update counts both waits and Anim runs a single pulse. isRunning
 * stops Update from starting another pulse until the shrink finishes.
 */
using UnityEngine;
using DG.Tweening;

public class ButtonScaler : MonoBehaviour
{
	#region EXPOSED
    [SerializeField]
    private Vector3 startScale;
    [SerializeField]
    private Vector3 endScale;
    [SerializeField]
    private Ease easeIn;
    [SerializeField]
    private Ease easeOut;
    [SerializeField]
    private float duration;
    [SerializeField]
    private float startDelay;
    [SerializeField]
    private float delayBetween;
	#endregion
	#region PRIVATE
    /// <summary>
    /// Seconds spent idle since the last pulse ended; it is reset only by the pulse's completion
    /// callback.
    /// </summary>
    private float currDelay;
    private float currDelayStart;
    private bool isRunning;
	private RectTransform rectImage;
	#endregion
	#region PROPERTIES

	#endregion
	#region BUILT_IN_METHODS
    private void Awake() {
        rectImage = GetComponent<RectTransform>();
    }
    /// <summary>
    /// Every enable stops the last pulse, restarts from startScale and waits startDelay again
    /// before the first pulse.
    /// </summary>
    void OnEnable() {
        rectImage.DOKill();
        rectImage.localScale = startScale;
        isRunning = false;
        currDelay = 0f;
        currDelayStart = 0f;
    }
    /// <summary>
    /// Example: startDelay 1, delayBetween 2 and duration 0.3 put the first pulse at about 3 s. The
    /// next starts about 2.6 s later, because the idle timer restarts only after the 0.6 s pulse
    /// ends.
    /// </summary>
    void Update() {
        if(currDelayStart < startDelay) {
            currDelayStart += Time.deltaTime;
            return;
        }
        if(!isRunning) {
            currDelay += Time.deltaTime;
            if(currDelay >= delayBetween) {
                isRunning = true;
                Anim();
            }
        }
    }
	#endregion
	#region METHODS
    private void Anim() {
        // The shrink is delayed by duration so the two tweens run back to back, and one pulse
        // lasts 2 * duration.
        rectImage.DOScale(endScale, duration).SetEase(easeIn);
        rectImage.DOScale(startScale, duration).SetDelay(duration).SetEase(easeOut).OnComplete(() => {
            rectImage.localScale = startScale;
            isRunning = false;
            currDelay = 0f;
        });
    }
	#endregion
	#region EVENT_HANDLERS

	#endregion
}
