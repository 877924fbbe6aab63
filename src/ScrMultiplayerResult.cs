/*
 * Plays the end-of-match result dialog, with the opponent's panel on top and the local player's
 * panel in the middle. It slides both panels in and colours them by win, lose or draw. It then
 * fills each side's stars one by one before revealing the result text, the trophy change and the
 * confirm button. isAnimation blocks the back and OK handlers until the confirm button finishes
 * scaling in, and again while Hide runs. Hide slides the panels out, fades the background to an
 * opaque light colour and switches to the main scene.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SmartLocalization.Editor;
using TMPro;
using UnityEngine;

public class ScrMultiplayerResult : MonoBehaviour {
  public enum State {
    Win,
    Lose,
    Draw
  }

  [SerializeField]
  tk2dBaseSprite sprTopColor;
  [SerializeField]
  tk2dBaseSprite sprMidColorTop;
  [SerializeField]
  tk2dBaseSprite sprMidColorBot;

  [SerializeField]
  TextMeshPro textNameTop;
  [SerializeField]
  tk2dBaseSprite[] starsTop;
  [SerializeField]
  ParticleSystem[] starsTopParticles;

  [SerializeField]
  TextMeshPro textNameMid;
  [SerializeField]
  tk2dBaseSprite[] starsMid;
  [SerializeField]
  ParticleSystem[] starsMidParticles;

  [SerializeField]
  TextMeshPro textTrophies;
  [SerializeField]
  LocalizedTextPro3D textTopResut;
  [SerializeField]
  LocalizedTextPro3D textMidResult;

  [SerializeField]
  GameObject goDialogTop;
  [SerializeField]
  GameObject goDialogMiddle;
  [SerializeField]
  GameObject goButtonConfirm;

  [SerializeField]
  tk2dBaseSprite sprBackground;

  bool isAnimation;

  State currState;

  /// <summary>
  /// The outcome compares only the two scores. dElo is shown as it is in the trophy text, which
  /// stays hidden until the stars finish.
  /// </summary>
  public void Show (string localPlayerName, int scoreMy, string opponentName, int scoreEnemy, int dElo) {
    textNameTop.text = opponentName;
    textNameMid.text = localPlayerName;

    textTrophies.text = dElo.ToString ();

    gameObject.SetActive (true);
    isAnimation = false;

    if (scoreMy > scoreEnemy) {
      currState = State.Win;
    } else if (scoreMy < scoreEnemy) {
      currState = State.Lose;
    } else {
      currState = State.Draw;
    }
    // Sets the header sprites and result keys before the animation, so they are in place when the
    // colour bars become visible.
    InitState ();

    if (isAnimation) {
      return;
    }

    isAnimation = true;

    // The panels start above the view at fixed heights, the same heights Hide returns them to, and
    // the background starts fully transparent.
    sprBackground.color = new Color (0f, 0f, 0f, 0f);
    goDialogMiddle.transform.localPosition = new Vector3 (goDialogMiddle.transform.localPosition.x, 15.35f, goDialogMiddle.transform.localPosition.z);
    goDialogTop.transform.localPosition = new Vector3 (goDialogTop.transform.localPosition.x, 22.1f, goDialogTop.transform.localPosition.z);

    sprTopColor.gameObject.SetActive (false);
    sprMidColorTop.gameObject.SetActive (false);
    sprMidColorBot.gameObject.SetActive (false);
    textMidResult.gameObject.SetActive (false);
    textTrophies.gameObject.SetActive (false);
    goButtonConfirm.gameObject.SetActive (false);

    sprBackground.DOFade (0.7f, 0.4f);
    goDialogMiddle.transform.DOLocalMoveY (-1.65f, 0.2f).SetEase (Ease.OutBack);
    // Each stage starts in the previous tween's OnComplete: the panels drop in, the colour bars
    // slide into place, the names and empty stars fade in, and then both star coroutines start
    // together.
    goDialogTop.transform.DOLocalMoveY (5.1f, 0.2f).SetEase (Ease.OutBack).SetDelay (0.1f).OnComplete (() => {
      sprTopColor.gameObject.SetActive (true);
      sprMidColorTop.gameObject.SetActive (true);
      sprMidColorBot.gameObject.SetActive (true);

      textNameTop.gameObject.SetActive (false);
      foreach (tk2dBaseSprite star in starsTop) {
        star.gameObject.SetActive (false);
      }

      textNameMid.gameObject.SetActive (false);
      foreach (tk2dBaseSprite star in starsMid) {
        star.gameObject.SetActive (false);
      }

      sprTopColor.transform.localPosition = new Vector3 (sprTopColor.transform.localPosition.x, -2.25f, sprTopColor.transform.localPosition.z);
      sprMidColorTop.transform.localPosition = new Vector3 (sprMidColorTop.transform.localPosition.x, -1.12f, sprMidColorTop.transform.localPosition.z);
      sprMidColorBot.transform.localPosition = new Vector3 (sprMidColorBot.transform.localPosition.x, 1.3f, sprMidColorBot.transform.localPosition.z);

      sprTopColor.transform.DOLocalMoveY (-0.25f, 0.2f);
      sprMidColorTop.transform.DOLocalMoveY (0.88f, 0.2f);
      sprMidColorBot.transform.DOLocalMoveY (-0.7f, 0.2f).OnComplete (() => {
        textNameTop.gameObject.SetActive (true);
        textNameTop.color = new Color (textNameTop.color.r, textNameTop.color.g, textNameTop.color.b, 0);
        foreach (tk2dBaseSprite star in starsTop) {
          star.gameObject.SetActive (true);
          star.color = new Color (star.color.r, star.color.g, star.color.b, 0);
          star.DOFade (1, 0.5f);
        }

        textNameMid.gameObject.SetActive (true);
        textNameMid.color = new Color (textNameMid.color.r, textNameMid.color.g, textNameMid.color.b, 0);
        foreach (tk2dBaseSprite star in starsMid) {
          star.gameObject.SetActive (true);
          star.color = new Color (star.color.r, star.color.g, star.color.b, 0);
          star.DOFade (1, 0.5f);
        }

        textNameTop.DOFade (1, 0.5f);
        textNameMid.DOFade (1, 0.5f).OnComplete (() => {
          // The enemy's stars fill in the top row and the local player's in the middle row, one
          // per half second on each side.
          StartCoroutine (AnimShowStars1(scoreEnemy));
          StartCoroutine (AnimShowStars2(scoreMy));
        });
      });
    });
  }

  /// <summary>
  /// Indexes its arrays by star number, so count must not exceed the length of starsTop or
  /// starsTopParticles.
  /// </summary>
  IEnumerator AnimShowStars1 (int count) {
    for (int i = 0; i < count; i++) {
      starsTop[i].SetSprite ("stars/1");
      starsTopParticles [i].Play ();

      yield return new WaitForSeconds (0.5f);
    }

    // Exactly one of the two coroutines calls AfterStars, the one on the side with the longer
    // sequence. On a loss that is the top side, which has more stars. On a win or draw it is the
    // middle side: with scores 3 to 2, the middle finishes after 1.5 s and the top after 1 s.
    if (currState == State.Lose) {
      AfterStars ();
    }
  }

  IEnumerator AnimShowStars2 (int count) {
    for (int i = 0; i < count; i++) {
      starsMid[i].SetSprite ("stars/1");
      starsMidParticles [i].Play ();

      yield return new WaitForSeconds (0.5f);
    }

    if (currState != State.Lose) {
      AfterStars ();
    }
  }

  /// <summary>
  /// The result text shrinks from triple size while fading in, the middle panel shakes, and then
  /// the trophy text and confirm button appear. Only when the button's scale tween completes does
  /// isAnimation clear and input open.
  /// </summary>
  void AfterStars () {
    textMidResult.gameObject.SetActive (true);
    textMidResult.transform.localScale = Vector3.one * 3;
    var textMidResultTMP = textMidResult.GetComponent<TextMeshPro> ();
    textMidResultTMP.color = new Color (textMidResultTMP.color.r, textMidResultTMP.color.g, textMidResultTMP.color.b, 0);
    textMidResult.transform.DOScale (1, 0.3f);
    textMidResultTMP.DOFade (1, 0.3f).OnComplete (() => {
      goDialogMiddle.transform.DOShakePosition (0.5f, 0.2f, 40).OnComplete (() => {
        textTrophies.gameObject.SetActive (true);

        goButtonConfirm.gameObject.SetActive (true);
        goButtonConfirm.transform.localScale = Vector3.one * 0.1f;
        goButtonConfirm.transform.DOScale (1, 0.2f).SetEase (Ease.OutBack).OnComplete (() => {
          isAnimation = false;
        });
      });
    });
  }

  /// <summary>
  /// The panels leave upward in staggered order while the background turns opaque. The scene change
  /// waits for that colour tween to complete.
  /// </summary>
  IEnumerator Hide () {
    isAnimation = true;
    goButtonConfirm.transform.DOLocalMoveY (-12, 0.2f).SetEase (Ease.InBack);
    goDialogTop.transform.DOLocalMoveY (22.1f, 0.2f).SetEase (Ease.InBack).SetDelay (0.1f);
    goDialogMiddle.transform.DOLocalMoveY (15.35f, 0.2f).SetEase (Ease.InBack).SetDelay (0.15f);

    yield return sprBackground.DOColor (new Color (0.86f, 0.88f, 0.89f, 1), 0.6f).WaitForCompletion ();

    isAnimation = false;

    ScenesManager.Instance.SetExtraData (2);
    ScenesManager.Instance.ChangeScene (ScenesManager.SceneName.Main);
  }

  /// <summary>
  /// Win and Lose mirror each other: the top (opponent) side gets the opposite sprite and result
  /// key of the middle (local) side. Draw gives both sides the same.
  /// </summary>
  void InitState () {
    switch (currState) {
      case State.Win:
        sprTopColor.SetSprite ("dialog_header/4");
        sprMidColorBot.SetSprite ("dialog_header/3");
        sprMidColorTop.SetSprite ("dialog_header/3");

        textTopResut.LocalizedKey = "Result.Lose";
        textMidResult.LocalizedKey = "Result.Win";
        break;
      case State.Lose:
        sprTopColor.SetSprite ("dialog_header/3");
        sprMidColorBot.SetSprite ("dialog_header/4");
        sprMidColorTop.SetSprite ("dialog_header/4");

        textTopResut.LocalizedKey = "Result.Win";
        textMidResult.LocalizedKey = "Result.Lose";
        break;
      case State.Draw:
        sprTopColor.SetSprite ("dialog_header/0");
        sprMidColorBot.SetSprite ("dialog_header/0");
        sprMidColorTop.SetSprite ("dialog_header/0");

        textTopResut.LocalizedKey = "Result.Draw";
        textMidResult.LocalizedKey = "Result.Draw";
        break;
    }
  }

  [SerializeField]
  protected ScreenManager manager;

  /// <summary>
  /// Ignored while any show or hide animation is running, which also stops Hide from starting
  /// twice.
  /// </summary>
  void OnBackPressed () {
    if (isAnimation) {
      return;
    }

    StartCoroutine (Hide ());
  }

  public void OnOkPressed () {
    OnBackPressed ();
  }

  /// <summary>
  /// Tags both the analytics event and the purchase with the Multiplayer source label.
  /// </summary>
  public void OnRemoveAdsPressed () {
    ScenesManager.Instance.analytics.TrackRemoveAds ("Multiplayer");
    ScenesManager.Instance.inappController.BuyProductID (IAPurchaser.productIDRemoveAds, "Multiplayer");
  }
}
