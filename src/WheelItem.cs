/*
 * One labelled item on a rotating wheel, holding a stage number and a base angle about Z that
 * moves in 45-degree steps. SetOffset turns the item away from that angle for a moment and
 * SwipeBack tweens it back; SwipeLeft and SwipeRight move the base angle one step.
 */
using UnityEngine;
using DG.Tweening;

public class WheelItem : MonoBehaviour {

	[SerializeField]
	private TMPro.TextMeshPro 		textStageNumber;

	int stageNumber;
	float rotation;

	public int StageNumber {
		get {
			return stageNumber;
		}
	}
	public float Rotation {
		get {
			return rotation;
		}
	}

	public void Init(int stageNumber, float rotation) {
		this.rotation = rotation;
		this.stageNumber = stageNumber;
		textStageNumber.text = stageNumber.ToString();
		transform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotation));
	}

	/// <summary>
	/// Sets only the number and label; the base angle and transform stay as they were.
	/// </summary>
	public void Init(int stageNumber) {
		this.stageNumber = stageNumber;
		textStageNumber.text = stageNumber.ToString();
	}

	public void SetOffset(float offset) {
		transform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotation + offset));
	}

	public void SwipeBack() {
		transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, 0, rotation)), 0.25f).SetEase(Ease.OutBack);
	}

	public void SwipeLeft() {
		rotation += 45;
		// For angles that start on multiples of 45 between -135 and 135, the angle stays in that
		// range. From 135 a left step gives 180, which becomes -135 and is set at once without a
		// tween.
		if(rotation == 180) {
			rotation = -135;
			transform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotation));
		} else {
			transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, 0, rotation)), 0.25f).SetEase(Ease.OutBack);
		}

	}

	public void SwipeRight() {
		rotation -= 45;
		// The mirror case: from -135 a right step gives -180, which snaps to 135.
		if(rotation == -180) {
			rotation = 135;
			transform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotation));
		} else {
			transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, 0, rotation)), 0.25f).SetEase(Ease.OutBack);
		}
	}
}
