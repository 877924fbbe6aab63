/*
 * Multiplayer header window with two looks: locked (big text, unlock-level hint, locked sprites)
 * and unlocked (trophy score and label). InitState applies a look at once, while AnimateUnlock
 * crossfades from locked to unlocked and clears locked only when it ends. In the closed state the
 * score is read from the stored rating; opening initializes the tabs, and hiding an opened window
 * hides their data. Clicks while locked bring up an unlock dialog. Play goes to the network game
 * scene, first asking for player info when no name is stored.
 */
using UnityEngine;

using DG.Tweening;
using TMPro;
using SmartLocalization;
using SmartLocalization.Editor;


public class MultiplayerWindow : WindowController
{
    [SerializeField]
    private TextMeshPro textScore;
    [SerializeField]
    private TabController tabs;

    [SerializeField]
    private tk2dBaseSprite sprButtonBg;

    //header state

    [SerializeField]
    private TextMeshPro textBig;
    [SerializeField]
    private tk2dBaseSprite spriteTrophies;

    [SerializeField]
    private TextMeshPro textUnlockedAnim;
    [SerializeField]
    private LocalizedTextPro3D textSmall;

    /// <summary>
    /// Gates both click handlers; it stays true until the last unlock fade ends, about 1.4 s after
    /// AnimateUnlock starts.
    /// </summary>
    private bool locked = false;

    protected override void InitStateData(State currState)
    {
        if (currState == State.Closed)
        {
            // The rating falls back to 0 when none is stored.
            textScore.text = ZPlayerPrefs.GetInt(Keys.KEY_PLAYER_ELO,0,true).ToString();
        }
        else
        {
            tabs.Init(0);
        }
    }

    protected override void HideStateData(State currState)
    {
        if (currState == State.Opened)
        {
            tabs.HideDataAnim();
        }
    }

    public void InitState(bool locked)
    {
        this.locked = locked;

        // Locked shows the big text; score and trophies show only when unlocked.
        textBig.gameObject.SetActive(locked);
        textScore.gameObject.SetActive(!locked);
        spriteTrophies.gameObject.SetActive(!locked);

        if (locked)
        {
            window.SetSprite("dialog_header/5");
            sprButtonBg.SetSprite("play_icon_bg/2");
            textSmall.textObject.text = string.Format(LanguageManager.Instance.GetTextValue("Game.UnlockAt"), LevelHelper.GetFormattedLevel(GameConfig.MULTIPLAYER_UNLOCK_LEVEL));
        }
        else
        {
            window.SetSprite("dialog_header/0");
            sprButtonBg.SetSprite("play_icon_bg/3");
            textSmall.LocalizedKey = "Multiplayer.Trophies";
        }
    }

    public void AnimateUnlock()
    {
        // Score and trophies start transparent so they can fade in with the rest at showDelay.
        textScore.color = textScore.SetAlphaColor(0);
        spriteTrophies.color = spriteTrophies.color.SetAlphaColor(0);

        textUnlockedAnim.gameObject.SetActive(true);
        textUnlockedAnim.transform.localScale = Vector3.one * 3f;
        textUnlockedAnim.transform.localRotation = Quaternion.Euler(Vector3.zero);
        textUnlockedAnim.color = textUnlockedAnim.SetAlphaColor(0);

        textUnlockedAnim.DOFade(1, 0.4f);
        textUnlockedAnim.transform.DORotate(new Vector3(0, 0, 20), 0.4f).SetEase(Ease.OutBack);
        textUnlockedAnim.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);

        // Timeline: from 0 to 0.4 s the stamp fades and pops in. From 0.5 to 0.9 s the old header
        // parts and the stamp fade out, and sprites and text swap while invisible. From 1.0 to 1.4
        // s the unlocked look fades in.
        float animLen = 0.4f;
        float animDelay = 0.5f;
        float showDelay = 1f;

        window.DOFade(0, animLen).SetDelay(animDelay).OnComplete(delegate
        {
            window.SetSprite("dialog_header/0");
        });
        sprButtonBg.DOFade(0, animLen).SetDelay(animDelay).OnComplete(delegate
        {
            sprButtonBg.SetSprite("play_icon_bg/3");
        });
        textSmall.textObject.DOFade(0, animLen).SetDelay(animDelay).OnComplete(delegate
        {
            textSmall.LocalizedKey = "Multiplayer.Trophies";
        });
        textBig.DOFade(0, animLen).SetDelay(animDelay).OnComplete(delegate
        {
            textBig.gameObject.SetActive(false);
            textScore.gameObject.SetActive(true);
            spriteTrophies.gameObject.SetActive(true);
        });
        textUnlockedAnim.DOFade(0, animLen).SetDelay(animDelay).OnComplete(delegate
        {
            textUnlockedAnim.gameObject.SetActive(false);
        });

        window.DOFade(1, animLen).SetDelay(showDelay);
        sprButtonBg.DOFade(1, animLen).SetDelay(showDelay);
        textSmall.textObject.DOFade(1, animLen).SetDelay(showDelay);
        spriteTrophies.DOFade(1, animLen).SetDelay(showDelay);
        textScore.DOFade(1, animLen).SetDelay(showDelay).OnComplete(delegate
        {
            locked = false;
        }); ;
    }

    public override void OnButtonClicked()
    {
        if (locked)
        {
            // No dialog opens while the sub screen controller reports scrolling.
            if(SubScreenController.IsScrolling) return;
            ScreenManager.Instance.dialogController.ShowText(null,BaseDialog.ResultState.Negative, LanguageManager.Instance.GetTextValue("Dialog.Endless.Title"), string.Format(LanguageManager.Instance.GetTextValue("Dialog.Endless.Message"), GameConfig.MULTIPLAYER_UNLOCK_LEVEL.ToString()),false);
        }
        else
        {
            base.OnButtonClicked();
        }
    }

    public void OnPlayClicked()
    {
        // Locked or scrolling taps go through OnButtonClicked instead of starting a game.
        if (locked || SubScreenController.IsScrolling)
        {
            OnButtonClicked();
            return;
        }
        if (ZPlayerPrefs.HasKey(Keys.KEY_PLAYER_NAME))
        {
            ScenesManager.Instance.ChangeScene(ScenesManager.SceneName.NetworkGame);
            return;
        }
        // Only a Positive result from the player info dialog moves on to the network game.
        ScreenManager.Instance.dialogController.ShowPlayerInfo(delegate(BaseDialog.ResultState result)
        {
            if (result == BaseDialog.ResultState.Positive)
            {
                ScenesManager.Instance.ChangeScene(ScenesManager.SceneName.NetworkGame);
            }
        }, BaseDialog.ResultState.Negative);
    }

}
