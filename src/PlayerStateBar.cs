/*
 * Shows a player's name and a row of star sprites, filling the next star and shaking it each time
 * AddStar is called. Stars is both the count of filled stars and the index of the next unfilled
 * sprite. AnchorPosition mirrors the row to either side of the name.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class PlayerStateBar : MonoBehaviour {
  [SerializeField]
  TextMeshPro textName;
  [SerializeField]
  tk2dBaseSprite[] starSprites;

  public string Name {
    get {
      return textName.text;
    }
    set {
      textName.text = value;
    }
  }

  public int Stars { get; private set; }

  /// <summary>
  /// Indexes by the current count, so callers may call AddStar and read CurrentStarPosition only
  /// while Stars is below starSprites.Length.
  /// </summary>
  tk2dBaseSprite CurrentStar {
    get {
      return starSprites [Stars];
    }
  }

  public Vector3 CurrentStarPosition {
    get {
      return CurrentStar.transform.position;
    }
  }

  public void AddStar () {
    CurrentStar.SetSprite ("stars/1");
    CurrentStar.transform.DOShakePosition (0.5f, 0.15f, 20);

    Stars++;
  }

  /// <summary>
  /// Stars are spaced one unit apart, starting half a unit from the anchor: TopRight puts them at x
  /// = -0.5, -1.5, -2.5 and TopLeft at 0.5, 1.5, 2.5. Any other anchor changes only the text
  /// container.
  /// </summary>
  public TextContainerAnchors AnchorPosition {
    set {
      textName.textContainer.anchorPosition = value;
      switch (value) {
        case TextContainerAnchors.TopRight:
          textName.alignment = TextAlignmentOptions.MidlineRight;

          for (int i = 0; i < starSprites.Length; i++) {
            starSprites [i].transform.localPosition = new Vector3 (-0.5f - i, starSprites [i].transform.localPosition.y, starSprites [i].transform.localPosition.z);
          }
          break;
        case TextContainerAnchors.TopLeft:
          textName.alignment = TextAlignmentOptions.MidlineLeft;

          for (int i = 0; i < starSprites.Length; i++) {
            starSprites [i].transform.localPosition = new Vector3 (0.5f + i, starSprites [i].transform.localPosition.y, starSprites [i].transform.localPosition.z);
          }
          break;
      }
    }
  }

  public void Init (string name) {
    this.Name = name;
    this.Stars = 0;
  }
}
