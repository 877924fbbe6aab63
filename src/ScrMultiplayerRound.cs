/*
 * Fades a background sprite in to 70% opacity on Show and back out on Hhide, invoking OnHide after
 * the fade-out finishes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ScrMultiplayerRound : MonoBehaviour {
  public delegate void OnHideCallback ();
  public OnHideCallback OnHide;

  [SerializeField]
  tk2dBaseSprite sprBackground;

  public void Show () {
    sprBackground.color = sprBackground.SetAlphaColor (0);
    sprBackground.DOFade (0.7f, 0.3f);
  }

  public void Hhide () {
    StartCoroutine (Hide ());
  }

  /// <summary>
  /// Calling this without StartCoroutine runs nothing; Hhide starts it as a coroutine.
  /// </summary>
  public IEnumerator Hide () {
    yield return sprBackground.DOFade (0, 0.25f).WaitForCompletion ();

    if (OnHide != null) {
      OnHide ();
    }
  }
}
