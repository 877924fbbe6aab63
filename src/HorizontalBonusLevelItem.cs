/*
 * Lays out the bonus level buttons in rows of five and inserts border rows before some levels.
 * borders holds the level numbers where a border falls, and unlockLvls holds the main level each
 * one requires, matched by index. Once the player's current level is below a border's requirement,
 * that border shows a caption and every later button is locked. Buttons before any lock show as
 * completed, current or locked from the player's bonus progress.
 */
using System;
using UnityEngine;
using SmartLocalization;
using SmartLocalization.Editor;
using DG.Tweening;

public class HorizontalBonusLevelItem : HorizontalScrollItem
{
    #region EXPOSED
    [SerializeField]
    private LevelButtonItem[] levels;
    [SerializeField]
    private LocalizedTextPro3D[] texts;
    #endregion
    #region PRIVATE
    /// <summary>
    /// Level numbers that get a border row just before their button; paired by index with
    /// unlockLvls, so the border at level 16 needs main level 31.
    /// </summary>
    public static int[] borders = new int[] {
        6, 16, 26, 36, 46, 56
    };
    public static int[] unlockLvls = new int[] {
        21, 31, 41, 51, 61, 81
    };
    private int textLength;
    /// <summary>
    /// Only for "ru", Update hides captions whose world y is at or above 4, or at or below -4.1,
    /// and shows them again inside that range.
    /// </summary>
    private bool checkMask;
    #endregion
    #region OVERRIDED_METHODS
    public override void Init(int numberData) {
        checkMask = DataController.PlayerData.GetLanguage() == "ru";
        scroll.Value = 0f;
        OnScrollValueChanged();
        int currLevel = DataController.PlayerData.GetCurrentLevel();
        int currBonusLvl = DataController.PlayerData.GetBonusLevel(0);

        int borderCount = 0;
        int textIndex = 0;
        float posY = -1.4f;
        bool isLocked = false;
        for(int i = 0; i < levels.Length; i++) {
            // Each new row of five moves down 1.4; a border adds another 0.8.
            if(((i) % 5) == 0 && i != 0) {
                posY -= 1.4f;
            }
            // Example, current level 35: at level 6, 35 >= 21 so there is no lock; at level 16, 35
            // >= 31 so there is no lock; at level 26, 35 < 41 so the caption shows and levels 26
            // on are locked. borderCount stops at the last index, so the lookup stays in range.
            if(i + 1 == borders[borderCount]) {
                if(currLevel < unlockLvls[borderCount]) {
                    isLocked = true;
                    posY -= 4f / 5f;
                    texts[textIndex].gameObject.SetActive(true);
                    texts[textIndex].transform.localPosition = new Vector3(texts[textIndex].transform.localPosition.x, posY + 1.2f, texts[textIndex].transform.localPosition.z);
                    texts[textIndex].textObject.text = string.Format(LanguageManager.Instance.GetTextValue("Flags.UnlockBorder"), LevelHelper.GetFormattedLevel(unlockLvls[borderCount]));
                    texts[textIndex].textObject.color = Util.SetAlphaColor(texts[textIndex].textObject, 0f);
                    texts[textIndex].textObject.DOFade(1f, 0.2f).SetDelay(0.1f + i / 5 * 0.03f);
                    textIndex++;
                }
                if(borderCount + 1 < borders.Length) {
                    borderCount++;
                }
            }
            if(isLocked == true) {
                // FindLastIndex takes the nearest border at or before this level, so each locked
                // button names the requirement of the border above it.
                levels[i].Init(i + 1, LevelHelper.FLAG_LABELS[i], LevelButtonItem.State.Locked, posY, numberData, "bonus_1/", "Flags.UnlockBorder", LevelHelper.GetFormattedLevel(unlockLvls[Array.FindLastIndex(borders, b => b <= i + 1)]));
            }
            else if(i + 1 < currBonusLvl) {
                levels[i].Init(i + 1, LevelHelper.FLAG_LABELS[i], LevelButtonItem.State.Completed, posY, numberData, "bonus_1/");
            }
            else if(i + 1 == currBonusLvl) {
                levels[i].Init(i + 1, LevelHelper.FLAG_LABELS[i], LevelButtonItem.State.Current, posY, numberData, "bonus_1/");
            }
            else {
                levels[i].Init(i + 1, LevelHelper.FLAG_LABELS[i], LevelButtonItem.State.Locked, posY, numberData, "bonus_1/");
            }
            levels[i].Show(0.1f + i / 5 * 0.03f);
        }
        // Only the captions actually shown are checked by Update; the rest are hidden below.
        textLength = textIndex;
        for(int i = textIndex; i < texts.Length; i++) {
            texts[i].gameObject.SetActive(false);
        }
        // The content runs from 1 above the top to the last row; for example, posY -9 gives a
        // length of 10.
        scroll.ContentLength = Mathf.Abs(posY - 1f);
    }
    private void Update() {
        if(!checkMask) {
            return;
        }
        for(int i = 0; i < textLength; i++) {
            if(texts[i].transform.position.y >= 4f || texts[i].transform.position.y <= -4.1f) {
                texts[i].gameObject.SetActive(false);
            }
            else if(!texts[i].gameObject.activeSelf) {
                texts[i].gameObject.SetActive(true);
            }
        }
    }
    public override void HideAnim() {
        base.HideAnim();
        for(int i = levels.Length - 1; i >= 0; i--) {
            levels[i].Hide(0f);
        }
        for(int i = texts.Length - 1; i >= 0; i--) {
            texts[i].gameObject.SetActive(false);
        }
    }
    #endregion
}
