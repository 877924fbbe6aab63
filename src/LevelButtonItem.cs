/*
 * A level-select button that stores its number, stage, state and optional bonus path, and picks
 * the background sprite for its state. Both Init overloads end with every part hidden, so nothing
 * appears until Show runs. Show turns on the lock icon for Locked and the text for the other
 * states. OnClicked either shows a locked dialog or plays a sound, sets up the level and switches
 * to the game screen. It takes the arcade path when bonusPath is empty and the bonus path
 * otherwise.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using SmartLocalization;

public class LevelButtonItem : MonoBehaviour
{
    /// <summary>
    /// Locked shows the lock icon; Completed and Current show the number over different
    /// backgrounds.
    /// </summary>
    public enum State
    {
        Locked,
        Completed,
        Current
    };

    [SerializeField]
    private TMPro.TextMeshPro textNumber;
    [SerializeField]
    private tk2dSprite sprLock;
    [SerializeField]
    private tk2dSprite sprBg;

    private int number;
    private int stage;
    private string bonusPath;
    private State currState;

    private string bonusLockedDialogTextKey = string.Empty;
    private string bonusLockedDialogTextLevelRange = string.Empty;

    /// <summary>
    /// Sets the number text only for Completed and Current; a Locked button keeps whatever text it
    /// had, which Show never displays.
    /// </summary>
    public void Init(int number, State state, int stage, string bonusPath = "", string bonusLockedDialogTextKey = "", string bonusLockedDialogTextLevelRange = "")
    {
        this.number = number;
        this.bonusPath = bonusPath;
        this.stage = stage;
        currState = state;

        sprBg.gameObject.SetActive(true);

        if (state == State.Completed)
        {
            textNumber.gameObject.SetActive(true);
            sprBg.SetSprite("level_buttons/1");
            textNumber.text = number.ToString();
        }
        else if (state == State.Current)
        {
            textNumber.gameObject.SetActive(true);
            textNumber.text = number.ToString();
            sprBg.SetSprite("level_buttons/2");
        }
        else
        {
            sprBg.SetSprite("level_buttons/0");
        }
        // The sprite is chosen above while the background is active, then all parts are hidden for
        // Show to reveal.
        sprBg.gameObject.SetActive(false);
        textNumber.gameObject.SetActive(false);
        sprLock.gameObject.SetActive(false);

        this.bonusLockedDialogTextKey = bonusLockedDialogTextKey;
        this.bonusLockedDialogTextLevelRange = bonusLockedDialogTextLevelRange;
    }

    /// <summary>
    /// Works like the other Init but shows label instead of the number, uses font size 4.5 and
    /// moves the button to positionY, keeping x and z.
    /// </summary>
    public void Init(int number, string label, State state, float positionY, int stage, string bonusPath = "", string bonusLockedDialogTextKey = "", string bonusLockedDialogTextLevelRange = "")
    {
        this.number = number;
        currState = state;
        this.stage = stage;
        this.bonusPath = bonusPath;
        textNumber.fontSize = 4.5f;

        transform.localPosition = new Vector3(transform.localPosition.x, positionY, transform.localPosition.z);

        sprBg.gameObject.SetActive(true);
        
        if (state == State.Completed)
        {
            textNumber.gameObject.SetActive(true);
            sprBg.SetSprite("level_buttons/1");
            textNumber.text = label;
        }
        else if (state == State.Current)
        {
            textNumber.gameObject.SetActive(true);
            textNumber.text = label;
            sprBg.SetSprite("level_buttons/2");
        }
        else
        {
            sprBg.SetSprite("level_buttons/0");
        }
        sprBg.gameObject.SetActive(false);
        textNumber.gameObject.SetActive(false);
        sprLock.gameObject.SetActive(false);

        this.bonusLockedDialogTextKey = bonusLockedDialogTextKey;
        this.bonusLockedDialogTextLevelRange = bonusLockedDialogTextLevelRange;
    }

    public void Show(float delay)
    {
        StartCoroutine(ShowCoroutine(delay));
    }

    public void Hide(float delay)
    {
        StartCoroutine(HideCoroutine(delay));
    }
    //animation enable
    private IEnumerator ShowCoroutine(float delay)
    {
        // Show and Hide start independent coroutines that are never stopped, so overlapping calls
        // end in the state of whichever finishes last.
        yield return new WaitForSeconds(delay);
        sprBg.gameObject.SetActive(true);
        if (currState == State.Locked)
        {
            sprLock.gameObject.SetActive(true);
        }
        else
        {
            textNumber.gameObject.SetActive(true);
        }
    }

    private IEnumerator HideCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        sprBg.gameObject.SetActive(false);
        sprLock.gameObject.SetActive(false);
        textNumber.gameObject.SetActive(false);
    }

    public void OnClicked()
    {
        // An empty bonusPath marks an arcade level; any other value is passed on as the bonus
        // level's path.
        if(bonusPath == string.Empty)
        {
            // Each stage holds 60 levels: stage 2, number 5 gives level 65.
            int lvl = (stage-1)*60+number;
            if (currState == State.Locked)
            {
                //locked message
                ScreenManager.Instance.dialogController.ShowText(null,BaseDialog.ResultState.Negative, LanguageManager.Instance.GetTextValue("Dialog.LevelLocked.Title"), LanguageManager.Instance.GetTextValue("Dialog.LevelLocked.Message"),false);
            }
            else
            {
                SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);

                // Arcade levels pass the global index lvl with no bonus path, while bonus levels
                // pass their own number and path.
                ScreenManager.Instance.InitLevelData(lvl, false, string.Empty);
                ScreenManager.Instance.mainScreenItem = SubScreenController.Item.Arcade;
                ScreenManager.Instance.changeScreen(ScreenManager.ScreenType.Game);
            }
        }
        else
        {
            Debug.Log((stage-1)*60+number);
            if (currState == State.Locked)
            {
                //locked message
                if (bonusLockedDialogTextKey.Equals(string.Empty))
                {
                    ScreenManager.Instance.dialogController.ShowText(null, BaseDialog.ResultState.Negative, LanguageManager.Instance.GetTextValue("Dialog.LevelLocked.Title"), LanguageManager.Instance.GetTextValue("Dialog.LevelLocked.Message"), false);
                }
                else
                {
                    ScreenManager.Instance.dialogController.ShowText(null, BaseDialog.ResultState.Negative, LanguageManager.Instance.GetTextValue("Dialog.LevelLocked.Title"), LanguageManager.Instance.GetTextValue(bonusLockedDialogTextKey).Replace(" {0}", string.Empty) + " " + bonusLockedDialogTextLevelRange, false);
                }
            }
            else
            {
                SoundManager.Instance.PlaySound(SoundManager.Instance.soundButton);

                ScreenManager.Instance.InitLevelData(number, true, bonusPath);
                
                ScreenManager.Instance.mainScreenItem = SubScreenController.Item.Bonus;
                ScreenManager.Instance.changeScreen(ScreenManager.ScreenType.Game);
            }
        }
    }
}
