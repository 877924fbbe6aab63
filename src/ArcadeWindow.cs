/*
 * Fills an arcade window from the player's current level. When called with State.Closed it shows
 * the localized stage label with the level's episode, and the level's number within that episode
 * out of 60; otherwise it passes the episode to the wheel panel. Hiding from State.Opened plays
 * the wheel's hide animation.
 */
using UnityEngine;
using SmartLocalization.Editor;
using SmartLocalization;
using TMPro;

public class ArcadeWindow : WindowController
{
	#region EXPOSED
    [SerializeField]
    private WheelPanel wheel;
    [SerializeField]
	private LocalizedTextPro3D textStage;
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
            textStage.textObject.text = LanguageManager.Instance.GetTextValue("Map.Stage") + " " + LevelHelper.GetLevelEpisode(DataController.PlayerData.GetCurrentLevel());
            // The divisor is a fixed 60 here, so a number in episode of 7 reads "7/60".
            textProgress.text = LevelHelper.GetNumberInEpisode(DataController.PlayerData.GetCurrentLevel()) + "/60";
        }
        else {
            wheel.Init(LevelHelper.GetLevelEpisode(DataController.PlayerData.GetCurrentLevel()));
        }
    } 
	#endregion
	#region EVENT_HANDLERS
    protected override void HideStateData(State currState) {
        if(currState == State.Opened) {
            wheel.HideContentAnim();
        }
    } 
	#endregion
}
