/*
 * Lucky-wheel dialog that hands its ad and close actions to LuckyWheelController. Each show sets
 * the static WHEEL_VISIBLE flag and restarts the wheel.
 */
using UnityEngine;

public class LuckyWheelDialog : BaseDialog
{
	public static bool WHEEL_VISIBLE = false;

	public LuckyWheelController luckyWheelController;

	public override void SetMessage(string message) {}

	public override void SetTitle(string title) {}

    protected override void OnShow() {
        base.OnShow();
        WHEEL_VISIBLE = true;
        luckyWheelController.RestartWheel();
    }

	/// <summary>
	/// The X button reports Negative to the stored callback.
	/// </summary>
	public void OnXPressed()
	{
		onClickAction(ResultState.Negative);
	}

	public void OnWatchAdPressed()
	{
		luckyWheelController.WatchAd();
	}

	public void OnCloseDialogPressed()
	{
		luckyWheelController.CloseDialog();
	}
}
