/*
 * Shows a page of achievement items in a scroll. Init resets the scroll to the top and hides every
 * item, then a coroutine turns each item on and initializes it, one frame apart. HideAnim hides
 * them all again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;

public class HorizontalAchievementsItem : HorizontalScrollItem
{
    #region EXPOSED
    [SerializeField]
    private AchievementUIItem[] items;
    #endregion
    #region OVERRIDED_METHODS
    public override void Init(int numberData) {
        scroll.Value = 0f;
        OnScrollValueChanged();
        // The coroutine yields before touching any item, so the loop below hides everything first.
        StartCoroutine(Show());
        for(int i = 0; i < items.Length; i++) {
            items[i].gameObject.SetActive(false);
        }
    }
    private IEnumerator Show() {
        for(int i = 0; i < items.Length; i++) {
            // Each item appears one frame after the one before it.
            yield return new WaitForEndOfFrame();
            items[i].gameObject.SetActive(true);
            items[i].Init();
        }
    }
    public override void HideAnim() {
        base.HideAnim();
        for(int i = items.Length - 1; i >= 0; i--) {
            items[i].gameObject.SetActive(false);
        }
    }
    #endregion
}
