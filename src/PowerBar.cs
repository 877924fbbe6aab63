/*
 * Tracks a power value from 0 to 6, drawn as a fill sprite whose height is TILESIZE per unit, and
 * reports when an increase reaches a threshold. Increase returns Rainbow on reaching 3 and Eraser
 * on reaching 6. Decrease drops the value back to 3 or 0.
 */
using DG.Tweening;
using UnityEngine;

public class PowerBar : MonoBehaviour {
  [SerializeField]
  tk2dSlicedSprite sprFill;

  const int FIRST_VALUE = 3;
  const int MAX_VALUE = 6;
  const float TILESIZE = 66.666664f;

  int value;

  public void Init () {
    value = 0;

    sprFill.dimensions = new Vector2 (sprFill.dimensions.x, TILESIZE * value);
  }

  /// <summary>
  /// At MAX_VALUE the next increase wraps to 1, not 0, so it reports None and starts a new cycle.
  /// </summary>
  public ValueType Increase () {
    if (value < MAX_VALUE) {
      value++;
    } else {
      value = 1;
    }

    AnimateFill ();

    if (value == FIRST_VALUE) {
      return ValueType.Rainbow;
    } else if (value == MAX_VALUE) {
      return ValueType.Eraser;
    } else {
      return ValueType.None;
    }
  }

  /// <summary>
  /// Values above FIRST_VALUE fall to it and all others fall to zero: 5 becomes 3, and 3 becomes 0.
  /// </summary>
  public void Decrease () {
    if (value <= FIRST_VALUE) {
      value = 0;
    } else {
      value = FIRST_VALUE;
    }

    AnimateFill ();
  }

  void AnimateFill () {
    // Stops any running fill tween, each of which carries sprFill as its id, so rapid calls don't
    // fight over the dimensions.
    DOTween.Kill (sprFill);
    // Reaching the top fills to about 400 units and then, after a short delay, empties the sprite
    // while value stays at 6.
    if (value == MAX_VALUE) {
      DOTween.To (() => sprFill.dimensions, x => sprFill.dimensions = x, new Vector2 (sprFill.dimensions.x, TILESIZE * value), 0.1f).SetEase (Ease.Linear).SetId (sprFill).OnComplete (() => {
        DOTween.To (() => sprFill.dimensions, x => sprFill.dimensions = x, new Vector2 (sprFill.dimensions.x, 0), 0.1f).SetDelay (0.05f).SetEase (Ease.Linear).SetId (sprFill);
      });
    } else {
      DOTween.To (() => sprFill.dimensions, x => sprFill.dimensions = x, new Vector2 (sprFill.dimensions.x, TILESIZE * value), 0.1f).SetEase (Ease.Linear).SetId (sprFill);
    }
  }

  public enum ValueType {
    None,
    Rainbow,
    Eraser
  }
}
