/*
 * Keeps one tab of its TabItem array open and moves a HorizontalScrollController to the open tab's
 * index.
 */
using UnityEngine;
using SmartLocalization.Editor;
using DG.Tweening;

public class TabController : MonoBehaviour {

	[SerializeField]
	private HorizontalScrollController 	content;
	[SerializeField]
	private TabItem[] 					tabs;

	int activeIdx;

	/// <summary>
	/// Snaps every tab to its state without animation and sets the content to the same index.
	/// </summary>
	public void Init(int selectedIdx) {
		for(int i = 0; i < tabs.Length; i++) {
			if(i == selectedIdx) {
				tabs[i].Init(TabItem.State.Opened);
			} else {
				tabs[i].Init(TabItem.State.Closed);
			}
		}

		activeIdx = selectedIdx;

		content.Init(selectedIdx);
	}

	public void OnTabPressed(tk2dUIItem clicked) {
		TabItem tab = clicked.GetComponent<TabItem>();
		// ChangeState returns false when the pressed tab is already open, so a second press plays
		// no sound and does not move the content.
		if(tab.ChangeState(TabItem.State.Opened)) {
			SoundManager.Instance.PlaySound(SoundManager.Instance.soundCardChange);
			// ChangeState updates the state at once, so after this loop the pressed tab is the
			// only Opened one and activeIdx holds its index.
			for(int i = 0; i < tabs.Length; i++) {
				if(tabs[i] != tab) {
					tabs[i].ChangeState(TabItem.State.Closed);
				}
				if(tabs[i].CurrState == TabItem.State.Opened) {
					activeIdx = i;
				}
			}
			// Index 1 swipes left and every other index swipes right; each call is given the new
			// index.
			if(activeIdx == 1) {
				content.SwipeLeft(activeIdx);
			} else {
				content.SwipeRight(activeIdx);
			}

		}
	}

	public void HideDataAnim() {
		content.HideAnim();
	}
}
