/*
 * Runs an endless mode window that can be shown locked or unlocked. InitState picks the look and
 * stores the lock flag, and AnimateUnlock plays the change from locked to unlocked. The click
 * handlers read that flag: while locked, a click shows a dialog instead of the base behavior, and
 * Play starts no game. When unlocked, Play prepares an endless level and switches to the game
 * screen. The closed state shows the top score, and any other state opens tab 0.
 */
using UnityEngine;
using TMPro;
using SmartLocalization;
using SmartLocalization.Editor;
using DG.Tweening;

public class EndlessWindow : WindowController
{
	#region EXPOSED
	[SerializeField]
	private TextMeshPro textScore;
    [SerializeField]
    private TabController tabs;
    [SerializeField]
    private tk2dBaseSprite sprButtonBg;
    [SerializeField]
    private TextMeshPro textBig;
    [SerializeField]
    private TextMeshPro textUnlockedAnim;
    [SerializeField]
    private LocalizedTextPro3D textSmall;
	#endregion
	#region PRIVATE
    /// <summary>
    /// Set by InitState and cleared only when the unlock animation finishes, so clicks during that
    /// animation still count as locked.
    /// </summary>
    private bool locked;
	#endregion
	#region PROPERTIES

	#endregion
	#region METHODS
    protected override void InitStateData(State currState) { 
        // Every state change hides the unlock banner, including one left visible by an unfinished
        // AnimateUnlock.
        textUnlockedAnim.gameObject.SetActive(false);
        if(currState == State.Closed) {
            textScore.text = DataController.PlayerData.GetTopScore().ToString();
        }
        else {
            tabs.Init(0);
        }
    }
    protected override void HideStateData(State currState) {
        if(currState == State.Opened) {
            tabs.HideDataAnim();
        }
    }
    /// <summary>
    /// Switches sprites and texts between the locked and unlocked looks. The locked look names
    /// GameConfig.ENDLESS_UNLOCK_LEVEL, as does the click dialog.
    /// </summary>
    public void InitState(bool locked) {
        this.locked = locked;
        if(locked) {
            window.SetSprite("dialog_header/5");
            sprButtonBg.SetSprite("play_icon_bg/2");
            textSmall.textObject.text = string.Format(LanguageManager.Instance.GetTextValue("Game.UnlockAt"), LevelHelper.GetFormattedLevel(GameConfig.ENDLESS_UNLOCK_LEVEL));
            textBig.text = LanguageManager.Instance.GetTextValue("Dialog.Endless.Title");
        }
        else {
            window.SetSprite("dialog_header/1");
            sprButtonBg.SetSprite("play_icon_bg/4");
            textSmall.LocalizedKey = "Game.TopScore";
            textBig.text = DataController.PlayerData.GetTopScore().ToString();
        }
    }
    /// <summary>
    /// Timeline: the banner scales from 3 to 1, rotates to 20 degrees and fades in over 0.4 s. At
    /// 0.5 s everything fades out over 0.4 s, and each part swaps to its unlocked sprite or text
    /// once faded. At 1 s all parts but the banner fade back in over 0.4 s, and at 1.4 s the lock
    /// flag clears. The swaps happen while the parts are invisible.
    /// </summary>
    public void AnimateUnlock() {
        textUnlockedAnim.gameObject.SetActive(true);
        textUnlockedAnim.transform.localScale = Vector3.one * 3f;
        textUnlockedAnim.transform.localRotation = Quaternion.Euler(Vector3.zero);
        textUnlockedAnim.color = Util.SetAlphaColor(textUnlockedAnim, 0f);
        textUnlockedAnim.DOFade(1f, 0.4f);
        textUnlockedAnim.transform.DORotate(new Vector3(0f, 0f, 20f), 0.4f).SetEase(Ease.OutBack);
        textUnlockedAnim.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);
        float fadeDuration = 0.4f;
        float delay = 0.5f;
        float midDelay = 1f;
        window.DOFade(0f, fadeDuration).SetDelay(delay).OnComplete(() => {
            window.SetSprite("dialog_header/1");
        });
        sprButtonBg.DOFade(0f, fadeDuration).SetDelay(delay).OnComplete(() => {
            sprButtonBg.SetSprite("play_icon_bg/4");
        });
        textSmall.textObject.DOFade(0f, fadeDuration).SetDelay(delay).OnComplete(() => {
            textSmall.LocalizedKey = "Game.TopScore";
        });
        textBig.DOFade(0f, fadeDuration).SetDelay(delay).OnComplete(() => {
            textBig.text = DataController.PlayerData.GetTopScore().ToString();
        });
        textUnlockedAnim.DOFade(0f, fadeDuration).SetDelay(delay).OnComplete(() => {
            textUnlockedAnim.gameObject.SetActive(false);
        });
        window.DOFade(1f, fadeDuration).SetDelay(midDelay);
        sprButtonBg.DOFade(1f, fadeDuration).SetDelay(midDelay);
        textSmall.textObject.DOFade(1f, fadeDuration).SetDelay(midDelay);
        textBig.DOFade(1f, fadeDuration).SetDelay(midDelay).OnComplete(() => {
            locked = false;
        });
    }
	#endregion
	#region EVENT_HANDLERS
    public override void OnButtonClicked() {
        if(locked) {
            // While the sub screens are scrolling, a locked click is ignored and no dialog opens.
            if(SubScreenController.IsScrolling) {
                return;
            }
            ScreenManager.Instance.dialogController.ShowText(null, BaseDialog.ResultState.Negative,
                LanguageManager.Instance.GetTextValue("Dialog.Endless.Title"),
                string.Format(LanguageManager.Instance.GetTextValue("Dialog.Endless.Message"), GameConfig.ENDLESS_UNLOCK_LEVEL.ToString()), false);
            return;
        }
        base.OnButtonClicked();
    }
    /// <summary>
    /// A locked or scrolling Play goes through OnButtonClicked. That shows the dialog when locked,
    /// or falls back to the base handler when only scrolling.
    /// </summary>
    public void OnPlayClicked() {
        if(locked || SubScreenController.IsScrolling) {
            OnButtonClicked();
            return;
        }
        // Level -1 with an empty string is what this path passes for a run. mainScreenItem records
        // Endless before the game screen opens.
        ScreenManager.Instance.InitLevelData(-1, false, string.Empty);
        ScreenManager.Instance.mainScreenItem = SubScreenController.Item.Endless;
        ScreenManager.Instance.changeScreen(ScreenManager.ScreenType.Game);
    }
	#endregion
}
