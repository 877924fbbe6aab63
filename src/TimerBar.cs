/*
 * Draws a radial countdown from two rotating half sprites and raises OnElapsed once the given
 * duration has passed, then deactivates itself. Init must be called before each run to reset the
 * rotations, the masks and the elapsed time.
 */
using DG.Tweening;
using UnityEngine;

public class TimerBar : MonoBehaviour {
  public delegate void OnElapsedEventHandler (TimerBar sender);
  public event OnElapsedEventHandler OnElapsed;

  [SerializeField]
  tk2dBaseSprite sprite1;
  [SerializeField]
  tk2dBaseSprite sprite2;

  [SerializeField]
  tk2dUIMask mask1;
  [SerializeField]
  tk2dUIMask mask2;

  float elapsed;
  float target;

  public void Init (float duration) {
    gameObject.SetActive (true);

    // elapsed counts up toward target.
    this.elapsed = 0;
    this.target = duration;

    sprite1.gameObject.SetActive (true);
    sprite1.transform.localRotation = Quaternion.identity;
    sprite2.gameObject.SetActive (true);
    sprite2.transform.localRotation = Quaternion.identity;

    mask1.gameObject.SetActive (true);
    mask2.gameObject.SetActive (false);
  }

  /// <summary>
  /// The first half of the time turns sprite1 under mask1 and the second half turns sprite2 under
  /// mask2, each from 0 to 180 degrees. With 10 seconds, 2.5 s puts sprite1 at 90 degrees and 7.5 s
  /// puts sprite2 at 90.
  /// </summary>
  void Update () {
    if (elapsed < target) {
      elapsed += Time.deltaTime;

      float percent = (elapsed / target);
      if (percent < 0.5f) {
        sprite1.transform.localRotation = Quaternion.Euler (0, 0, 360 * percent);
      } else {
        sprite1.gameObject.SetActive (false);
        mask1.gameObject.SetActive (false);

        sprite2.transform.localRotation = Quaternion.Euler (0, 0, 360 * (percent - 0.5f));
        mask2.gameObject.SetActive (true);
      }

      if (elapsed >= target) {
        if (OnElapsed != null) {
          OnElapsed (this);
        }

        // Deactivating stops Update, so the event is raised once per Init. A duration of zero or
        // less never enters the loop, so the event is never raised.
        gameObject.SetActive (false);
      }
    }
  }
}
