/*
 * Shows a player's name on a serialized TextMeshPro label when Init is called.
 */
using TMPro;
using UnityEngine;

public class PlayerAvatar : MonoBehaviour {
  [SerializeField]
  TextMeshPro textName;
  [SerializeField]
  tk2dBaseSprite sprAvatar;

  public void Init (string name, string avatar) {
    textName.text = name.ToString ();
  }
}
