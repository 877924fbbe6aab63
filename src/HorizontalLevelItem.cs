/*
 * Sets up the level buttons of one episode, given by numberData, against the player's current
 * level. Episodes before the current one show as all completed and later ones as all locked. In
 * the current episode, levels before the player's position are completed, that position is current
 * and the rest are locked.
 */
using DG.Tweening;
using UnityEngine;

public class HorizontalLevelItem : HorizontalScrollItem
{
    #region EXPOSED
    [SerializeField]
    private LevelButtonItem[] levels;
    #endregion
    #region OVERRIDED_METHODS
    public override void Init(int numberData) {
        scroll.Value = 0f;
        OnScrollValueChanged();
        int currLevel = DataController.PlayerData.GetCurrentLevel();
        int currEpisode = LevelHelper.GetLevelEpisode(currLevel);
        if(numberData == currEpisode) {
            int current = LevelHelper.GetNumberInEpisode(currLevel);
            int levelCounter = 0;
            for(int i = 0; i < levels.Length; i++) {
                levelCounter = i + 1;
                // Example: position 3 makes buttons 1 and 2 completed, 3 current, and 4 onward
                // locked.
                if(levelCounter < current) {
                    levels[i].Init(i + 1, LevelButtonItem.State.Completed, numberData);
                }
                else if(levelCounter == current) {
                    levels[i].Init(i + 1, LevelButtonItem.State.Current, numberData);
                }
                else {
                    levels[i].Init(i + 1, LevelButtonItem.State.Locked, numberData);
                }
                // Buttons appear in groups of five, 0.03 s apart; for example, i 7 waits 0.1 + 1 *
                // 0.03 = 0.13 s, since i / 5 is integer division.
                levels[i].Show(0.1f + i / 5 * 0.03f);
            }
        }
        else if(numberData > currEpisode) {
            for(int i = 0; i < levels.Length; i++) {
                levels[i].Init(i + 1, LevelButtonItem.State.Locked, numberData);
                levels[i].Show(0.1f + i / 5 * 0.03f);
            }
        }
        else {
            for(int i = 0; i < levels.Length; i++) {
                levels[i].Init(i + 1, LevelButtonItem.State.Completed, numberData);
                levels[i].Show(0.1f + i / 5 * 0.03f);
            }
        }
    }
    public override void HideAnim() {
        base.HideAnim();
        for(int i = levels.Length - 1; i >= 0; i--) {
            levels[i].Hide(0f);
        }
    }
    #endregion
}
