/*
 * Shows or hides its background sprite after a delay in seconds, each through its own coroutine; a
 * click only writes a log line.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ShopButtonItem : MonoBehaviour {

	[SerializeField]
	private TMPro.TextMeshPro 		textNumber;
	[SerializeField]
	private tk2dSlicedSprite 		sprBg;

	int number;
	int stage;

	string bonusPath;

	public void Init(int number, int stage, string bonusPath = "") {
	}
	public void Init(int number, string label, float positionY, int stage, string bonusPath = "") {

	}
		
	/// <summary>
	/// Show and Hide start independent coroutines, so if both are pending, whichever finishes last
	/// decides whether the background is active.
	/// </summary>
	public void Show(float delay) {
		StartCoroutine(ShowCoroutine(delay));
	}
	public void Hide(float delay) {
		StartCoroutine(HideCoroutine(delay));
	}

	private IEnumerator ShowCoroutine(float delay) {
		yield return new WaitForSeconds(delay);
		sprBg.gameObject.SetActive(true);
	}
	private IEnumerator HideCoroutine(float delay) {
		yield return new WaitForSeconds(delay);
		sprBg.gameObject.SetActive(false);
	}

	public void OnClicked() {
		Debug.Log("Item Clicked");
	}

}
