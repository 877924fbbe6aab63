/*
 * Settings dialog for sound, music, notifications, language and game-services sign-in, showing
 * each off state with an overlay sprite. OnShow syncs the overlays and the login label with the
 * stored settings, and each click handler changes the stored value and updates its overlay at
 * once. Instructions, About, close and a failed sign-in are handed back to the dialog's owner
 * through onClickAction with a ResultState.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using Area730;
using SmartLocalization.Editor;
using Area730.Notifications;

public class SettingsDialog : BaseDialog
{
    [SerializeField]
    private tk2dBaseSprite imgOffSounds;
    [SerializeField]
    private tk2dBaseSprite imgOffMusic;
    [SerializeField]
    private tk2dBaseSprite imgLanguage;
    [SerializeField]
    private tk2dBaseSprite imgOffSocial;
    [SerializeField]
    private tk2dBaseSprite imgSocialBase;
    [SerializeField]
    private tk2dBaseSprite imgOffNotifications;
    [SerializeField]
    private LocalizedTextPro3D textLogin;

    /// <summary>
    /// The order must match the indices that SetLanguageIcon assigns (en 0 through cs 8), since the
    /// arrow handlers step through this array.
    /// </summary>
    private string[] languages = {"en", "de", "pt", "fr", "es", "it", "sk", "ru", "cs"};
    private int currLangIdx;

    public override void SetMessage(string message)
    {
    }

    public override void SetTitle(string title)
    {
    }

    protected override void OnShow()
    {

        // The music, sound, language and social parts are optional and are checked for null before
        // use.
        if (imgOffMusic != null)
        {
            imgOffMusic.gameObject.SetActive(!DataController.PlayerData.IsMusic());
        }
        if (imgOffSounds != null)
        {
            imgOffSounds.gameObject.SetActive(!DataController.PlayerData.IsSounds());
        }

        // The notifications setting is an int: 1 means on, and any other value shows the off
        // overlay.
        if (DataController.shopData.notificationsEnabled == 1)
        {
            imgOffNotifications.gameObject.SetActive(false);
        }
        else
        {
            imgOffNotifications.gameObject.SetActive(true);
        }

        if (imgLanguage != null)
        {
            SetLanguageIcon();
        }
        #region social
        if (imgOffSocial != null)
        {
            // When the player is logged in, the overlay is shown and the button offers sign-out.
            if (GameServicesController.Instance.isLoggedIn())
            {
                imgOffSocial.gameObject.SetActive(true);
                textLogin.LocalizedKey = "Services.SignOut";
            }
            else
            {
                imgOffSocial.gameObject.SetActive(false);
                textLogin.LocalizedKey = "Services.SignIn";
            }
        }
        #endregion
    }

    public void OnLanguageLeftClicked()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
        // Wraps around, so left from index 0 goes to 8 ("cs").
        if (currLangIdx > 0)
        {
            currLangIdx--;
        }
        else
        {
            currLangIdx = languages.Length - 1;
        }
        // The language is stored before the fade starts, and SetLanguageIcon reads it back partway
        // through.
        DataController.PlayerData.SetLanguage(languages[currLangIdx]);
        StartCoroutine(ChangeLanguageCoroutine());
    }

    public void OnLanguageRightClicked()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
        if (currLangIdx < languages.Length - 1)
        {
            // Wraps around, so right from index 8 goes back to 0 ("en").
            currLangIdx++;
        }
        else
        {
            currLangIdx = 0;
        }
        DataController.PlayerData.SetLanguage(languages[currLangIdx]);
        StartCoroutine(ChangeLanguageCoroutine());

    }

    private IEnumerator ChangeLanguageCoroutine()
    {
        // Fades to 0.2 alpha over 0.1 s, swaps the flag while it is dim, then fades back to full.
        yield return imgLanguage.DOFade(0.2f, 0.1f).WaitForCompletion();
        SetLanguageIcon();
        yield return imgLanguage.DOFade(1, 0.1f).WaitForCompletion();
    }

    private void SetLanguageIcon()
    {
        // Also resyncs currLangIdx from the stored language. An unknown code matches no case and
        // leaves both the sprite and the index unchanged.
        switch (DataController.PlayerData.GetLanguage())
        {
            case "en":
                imgLanguage.SetSprite("language/en");
                currLangIdx = 0;
                break;
            case "de":
                imgLanguage.SetSprite("language/de");
                currLangIdx = 1;
                break;
            case "es":
                imgLanguage.SetSprite("language/es");
                currLangIdx = 4;
                break;
            case "fr":
                imgLanguage.SetSprite("language/fr");
                currLangIdx = 3;
                break;
            case "it":
                imgLanguage.SetSprite("language/it");
                currLangIdx = 5;
                break;
            case "pt":
                imgLanguage.SetSprite("language/pt");
                currLangIdx = 2;
                break;
            case "sk":
                imgLanguage.SetSprite("language/sk");
                currLangIdx = 6;
                break;
            case "ru":
                imgLanguage.SetSprite("language/ru");
                currLangIdx = 7;
                break;
            case "cs":
                // This language's sprite name differs from its code.
                imgLanguage.SetSprite("language/cz");
                currLangIdx = 8;
                break;
        }
    }

    public void OnSoundClicked()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
        DataController.PlayerData.ToggleSounds();
        imgOffSounds.gameObject.SetActive(!DataController.PlayerData.IsSounds());
    }

    public void OnMusicClicked()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
        DataController.PlayerData.ToggleMusic();
        // Music plays or stops instantly, according to the state after the toggle.
        if (DataController.PlayerData.IsMusic())
            SoundManager.Instance.PlayMusic();
        else
            SoundManager.Instance.StopMusicInstant();
        imgOffMusic.gameObject.SetActive(!DataController.PlayerData.IsMusic());
    }

    public void OnInstructionsClicked()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
        onClickAction(ResultState.Instructions);
    }

    public void OnNotificationsClicked()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
        // Turning notifications off cancels and clears any scheduled Android notifications, while
        // turning them on only sets the flag. The player data is saved in both cases.
        if (DataController.shopData.notificationsEnabled == 1)
        {
            AndroidNotifications.cancelAll();
            AndroidNotifications.clearAll();
            DataController.shopData.notificationsEnabled = 0;
            imgOffNotifications.gameObject.SetActive(true);
        }
        else
        {
            DataController.shopData.notificationsEnabled = 1;
            imgOffNotifications.gameObject.SetActive(false);
        }
        DataController.SavePlayer();
    }

    public void OnAboutClicked()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
        onClickAction(ResultState.About);
    }

    public void OnSignInClicked()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);
        // Sign-out updates the UI immediately. Sign-in is asynchronous: on success the callback
        // updates the UI and syncs, and on failure it reports Dialog to the owner.
        if (GameServicesController.Instance.isLoggedIn())
        {
            GameServicesController.Instance.SignOut();
            imgOffSocial.gameObject.SetActive(false);
            textLogin.LocalizedKey = "Services.SignIn";
        }
        else
        {
            GameServicesController.Instance.Login((success) =>
            {
                if (success)
                {
                    //SignIn SUCCESS
                    imgOffSocial.gameObject.SetActive(true);
                    textLogin.LocalizedKey = "Services.SignOut";
                    GameServicesController.Instance.SyncOnLogin();
                }
                else
                {
                    //SignIn FAIL
                    onClickAction(ResultState.Dialog);
                }
            });
        }
    }

    public void OnXPressed()
    {
        // Closing reports Negative to the owner.
        onClickAction(ResultState.Negative);
    }

}
