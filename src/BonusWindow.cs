/*
 * Fills a bonus window from bonus track 0. With State.Closed it loads the player's current bonus
 * level from "bonus_1/" to show its localized name, and shows progress as the current bonus level
 * over the track size. Otherwise it opens tab 0. Hiding from State.Opened plays the tabs' hide
 * animation.
 */
using UnityEngine;
using SmartLocalization.Editor;
using SmartLocalization;
using TMPro;

public class BonusWindow : WindowController
{
	#region EXPOSED
    [SerializeField]
    private TabController tabs;
    [SerializeField]
    private LocalizedTextPro3D textLabel;
    [SerializeField]
    private TextMeshPro textProgress;
	#endregion
	#region PRIVATE

	#endregion
	#region PROPERTIES

	#endregion
	#region BUILT_IN_METHODS

	#endregion
	#region METHODS
    protected override void InitStateData(State currState) {
        if(currState == State.Closed) {
            Level level = DataController.Load(DataController.PlayerData.GetBonusLevel(0), "bonus_1/");
            textLabel.LocalizedKey = level.lvlNameKey;
            textProgress.text = DataController.PlayerData.GetBonusLevel(0) + "/" + DataController.PlayerData.GetBonusLevelSize(0);
        }
        else {
            tabs.Init(0);
        }
    }  
	#endregion
	#region EVENT_HANDLERS
    protected override void HideStateData(State currState) {
        if(currState == State.Opened) {
            tabs.HideDataAnim();
        }
    } 
	#endregion
}
