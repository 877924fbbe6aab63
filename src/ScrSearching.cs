/*
 * Activates a panel showing a name and the avatar sprite with the given sprite name, and
 * deactivates the panel on Hide.
 */
using TMPro;
using UnityEngine;

public class ScrSearching : MonoBehaviour {
  [SerializeField]
  TextMeshPro textName;
  [SerializeField]
  tk2dBaseSprite sprAvatar;

  public void Show (string name, string avatar) {
    gameObject.SetActive (true);

    textName.text = name;
    sprAvatar.SetSprite (avatar);
  }

  public void Hide () {
    gameObject.SetActive (false);
  }
}
