/*
 * A single tab that moves between an open and a closed pose. Its Y position, icon scale and label
 * alpha each have one value per pose, the first two from serialized fields.
 */
using UnityEngine;
using SmartLocalization.Editor;
using DG.Tweening;

public class TabItem : MonoBehaviour {

	public enum State {
		Opened,
		Closed  }

	[SerializeField]
	private float 					closedPositionY;
	[SerializeField]
	private float 					openedPositionY;
	[SerializeField]
	private float 					openIconScale;
	[SerializeField]
	private float 					closedIconScale;

	[SerializeField]
	private tk2dSprite 				sprIcon;
	[SerializeField]
	private LocalizedTextPro3D 		text;

	State currState;

	public State CurrState {
		get {
			return currState;
		}
	}

	/// <summary>
	/// Applies the pose at once and sets the state even when it is unchanged; ChangeState tweens
	/// instead.
	/// </summary>
	public void Init(State s) {
		currState = s;
		if(s == State.Closed) {
			transform.localPosition = new Vector3(transform.localPosition.x, closedPositionY, transform.localPosition.z);
			// The label is fully transparent while closed and opaque while open.
			text.textObject.color = text.textObject.SetAlphaColor(0);
			sprIcon.scale = Vector3.one * closedIconScale;
		} else {
			transform.localPosition = new Vector3(transform.localPosition.x, openedPositionY, transform.localPosition.z);
			text.textObject.color = text.textObject.SetAlphaColor(1);
			sprIcon.scale = Vector3.one * openIconScale;
		}
	}

	/// <summary>
	/// Returns false and does nothing when the state is already newState. Otherwise the state is
	/// stored before the 0.2 s tweens start, so CurrState reports the target pose while the tab is
	/// still moving.
	/// </summary>
	public bool ChangeState(State newState) {
		if(newState == currState) {
			return false;
		}

		currState = newState;
		if(newState == State.Opened) {
			transform.DOLocalMoveY(openedPositionY, 0.2f);
			sprIcon.DOScale(Vector3.one * openIconScale, 0.2f);
			text.textObject.DOFade(1, 0.2f);
		} else {
			transform.DOLocalMoveY(closedPositionY, 0.2f);
			sprIcon.DOScale(Vector3.one * closedIconScale, 0.2f);
			text.textObject.DOFade(0, 0.2f);
		}
		return true;
	}
}
