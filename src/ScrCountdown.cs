/*
 * Shows a round title and a countdown text, fading both in and punching the digit each time it
 * changes. Both texts fade out in the last quarter second, and then the callback passed to Show is
 * called. Countdown runs once per frame in the coroutine that Show starts.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class ScrCountdown : MonoBehaviour {
  public delegate void OnCountdownFinishedCallback ();
  OnCountdownFinishedCallback OnCountdownFinished;

  [SerializeField]
  TextMeshPro textRound;
  [SerializeField]
  TextMeshPro textTimer;

  float sec;
  float currSec;
  int textValue;

  public void Show (float sec, int round, OnCountdownFinishedCallback callback) {
    gameObject.SetActive (true);
    this.sec = sec;
    OnCountdownFinished = callback;

    textRound.text = string.Format (SmartLocalization.LanguageManager.Instance.GetTextValue ("Multiplayer.Round"), round);
    textRound.color = textRound.SetAlphaColor (0);
    textRound.DOFade (1, 0.25f);

    textTimer.transform.localScale = Vector3.one;
    textTimer.color = textTimer.SetAlphaColor (0);
    textTimer.DOFade (1, 0.25f);

    StartCoroutine (Countdown ());
  }

  IEnumerator Countdown () {
    bool animOut = false;
    float animTime = 0;

    currSec = sec;
    textValue = Mathf.RoundToInt (sec);
    textTimer.text = textValue.ToString ();

    while (currSec > 0) {
      // Runs only once and times the fade to the seconds left, so the fade ends as the loop does.
      if (!animOut && currSec < 0.25f) {
        animTime = currSec;
        animOut = true;

        textTimer.DOFade (0, animTime);
        textRound.DOFade (0, animTime);
      }

      currSec -= Time.deltaTime;
      // Adding 0.5 before rounding makes the shown digit step down as currSec crosses a whole
      // number. With 3 seconds, 2.1 shows 3 and 1.9 shows 2. The final frame below zero gives 0,
      // which blanks the text.
      int newValue = Mathf.RoundToInt (currSec + 0.5f);
      if (newValue != textValue) {
        textValue = newValue;

        if (textValue == 0) {
          textTimer.text = string.Empty;
        } else {
          textTimer.text = textValue.ToString ();
        }

        textTimer.transform.DOPunchScale (Vector3.one * 1.2f, 0.15f, 10, 1);
      }
      yield return null;
    }

    if (OnCountdownFinished != null) {
      OnCountdownFinished ();
    }
  }
}
