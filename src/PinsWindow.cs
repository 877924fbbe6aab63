/*
 * Drives a menu window, built on WindowController, that has a locked and an unlocked look.
 * InitState picks the look from the flag and stores the flag. AnimateUnlock moves from the locked
 * look to the unlocked one over about 1.4 seconds of DOTween fades and clears the flag only at the
 * end. While the flag is set, OnButtonClicked shows an unlock-level dialog instead of the base
 * behaviour.
 */
using UnityEngine;
using DG.Tweening;
using SmartLocalization.Editor;
using SmartLocalization;

public class PinsWindow : WindowController {

	[SerializeField]
	private TMPro.TextMeshPro 				textScore;
	[SerializeField]
	private TabController 					tabs;
	[SerializeField]
	private tk2dBaseSprite 					sprButtonBg;
	[SerializeField]
	private TMPro.TextMeshPro 				textBig;
	[SerializeField]
	private tk2dBaseSprite 					spriteTrophies;
	[SerializeField]
	private TMPro.TextMeshPro 				textUnlockedAnim;
	[SerializeField]
	private LocalizedTextPro3D 				textSmall;

	/// <summary>
	/// Set by InitState, cleared only when AnimateUnlock's last fade completes, and read by
	/// OnButtonClicked.
	/// </summary>
	bool locked;

	protected override void InitStateData(State currState) {

		// In the Closed state only the score text is filled, from the stored value with 0 as the
		// default; any other state resets the tab bar to the first tab.
		if (currState == State.Closed) {
			textScore.text = ZPlayerPrefs.GetInt(Keys.KEY_PLAYER_ELO, 0, true).ToString();
		} else {
			tabs.Init(0);
		}
	}

	protected override void HideStateData(State currState) {
		if (currState == State.Opened) {
			tabs.HideDataAnim();
		}
	}

	public void InitState(bool locked) {

		this.locked = locked;

		// Locked shows textBig in place of the score and trophy sprite. The unlocked branch uses
		// the same sprite names and localized key as AnimateUnlock's completion callbacks, so both
		// paths end in the same look.
		textBig.gameObject.SetActive(locked);
		textScore.gameObject.SetActive(!locked);
		spriteTrophies.gameObject.SetActive(!locked);

		if (locked) {
			window.SetSprite("dialog_header/5");
			sprButtonBg.SetSprite("play_icon_bg/2");
			textSmall.textObject.text = string.Format(LanguageManager.Instance.GetTextValue("Game.UnlockAt"), LevelHelper.GetFormattedLevel(GameConfig.MULTIPLAYER_UNLOCK_LEVEL));
		}  else {
			window.SetSprite("dialog_header/0");
			sprButtonBg.SetSprite("play_icon_bg/3");
			textSmall.LocalizedKey = "Multiplayer.Trophies";
		}
	}

	public void AnimateUnlock() {
		// Score and trophies start transparent because textBig's fade completion switches them on
		// while hidden, and they only fade in at showStateDelay.
		textScore.color = textScore.SetAlphaColor(0);
		spriteTrophies.color = spriteTrophies.color.SetAlphaColor(0);
		textUnlockedAnim.gameObject.SetActive(true);

		// Timeline: from 0 to 0.4 s the unlock text fades in while scaling from 3 to 1 and turning
		// to 20 degrees. From 0.5 to 0.9 s the locked elements fade out and their completions swap
		// sprites and text. From 1.0 to 1.4 s the unlocked elements fade in.
		float showAnimDuration = 0.4f;
		float animDuration = 0.4f;
		float delay = 0.5f;
		float showStateDelay = 1f;

		textUnlockedAnim.transform.localScale = Vector3.one * 3;
		textUnlockedAnim.transform.localRotation = Quaternion.Euler(Vector3.zero);
		textUnlockedAnim.color = textUnlockedAnim.SetAlphaColor(0);

		textUnlockedAnim.DOFade(1, showAnimDuration);
		textUnlockedAnim.transform.DORotate(new Vector3(0, 0, 20), showAnimDuration).SetEase(Ease.OutBack);
		textUnlockedAnim.transform.DOScale(Vector3.one, showAnimDuration).SetEase(Ease.OutBack);


		// The header sprite swaps at 0.9 s, while the window is fully transparent, so the change
		// is hidden until the fade-in at 1.0 s.
		window.DOFade(0, animDuration).SetDelay(delay).OnComplete(() => {
			window.SetSprite("dialog_header/0");
		});
		sprButtonBg.DOFade(0, animDuration).SetDelay(delay).OnComplete(() => {
			sprButtonBg.SetSprite("play_icon_bg/3");
		});
		textSmall.textObject.DOFade(0, animDuration).SetDelay(delay).OnComplete(() => {
			textSmall.LocalizedKey = "Multiplayer.Trophies";
		});
		textBig.DOFade(0, animDuration).SetDelay(delay).OnComplete(() => {
			textBig.gameObject.SetActive(false); 
			textScore.gameObject.SetActive(true);
			spriteTrophies.gameObject.SetActive(true);
		});
		textUnlockedAnim.DOFade(0, animDuration).SetDelay(delay).OnComplete(() => { textUnlockedAnim.gameObject.SetActive(false);});
		window.DOFade(1, animDuration).SetDelay(showStateDelay);
		sprButtonBg.DOFade(1, animDuration).SetDelay(showStateDelay);
		textSmall.textObject.DOFade(1, animDuration).SetDelay(showStateDelay);
		spriteTrophies.DOFade(1, animDuration).SetDelay(showStateDelay); 
		// Clicks keep showing the locked dialog until this last tween completes at 1.4 s.
		textScore.DOFade(1, animDuration).SetDelay(showStateDelay).OnComplete(() => { locked = false;});
	}

	public override void OnButtonClicked() {
		if (locked) {
			// While SubScreenController.IsScrolling is set, the click is dropped and no dialog is
			// shown.
			if (SubScreenController.IsScrolling) {
				return;
			}
			ScreenManager.Instance.dialogController.ShowText(null, BaseDialog.ResultState.Negative, 
				LanguageManager.Instance.GetTextValue("Dialog.Endless.Title"), 
				string.Format(LanguageManager.Instance.GetTextValue("Dialog.Endless.Message"), GameConfig.MULTIPLAYER_UNLOCK_LEVEL.ToString()), false);
			return;
		}
		base.OnButtonClicked();
	}
}
