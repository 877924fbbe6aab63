/*
 * Fills one list row with a position, a name and a score, and highlights it in white with a
 * visible selector when it is selected.
 */
using TMPro;
using UnityEngine;

public class PlayerUIItem : MonoBehaviour {
  [SerializeField]
  TextMeshPro position;
  [SerializeField]
  TextMeshPro name;
  [SerializeField]
  TextMeshPro score;
  [SerializeField]
  tk2dSprite icon;

  [SerializeField]
  tk2dBaseSprite selector;

  Color defaultColor;

  /// <summary>
  /// Captures the colour set on the position label, so deselected rows can restore all three labels
  /// to it.
  /// </summary>
  void Awake () {
    this.defaultColor = position.color;
  }

  public void Init (long position, string name, long score, bool selected) {
    this.position.text = position.ToString ();
    this.name.text = name;
    this.score.text = score.ToString ();

    // Without a selector, the selected flag is ignored and the label colours are left as they are.
    if (selector != null) {
      selector.gameObject.SetActive (selected);
      if (selected) {
        this.position.color = Color.white;
        this.name.color = Color.white;
        this.score.color = Color.white;
      } else {
        this.position.color = defaultColor;
        this.name.color = defaultColor;
        this.score.color = defaultColor;
      }
    }
  }
}
