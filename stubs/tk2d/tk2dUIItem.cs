// Stand-in for tk2d's tk2dUIItem (no tk2d here): a plain button component; the start presses buttons by SendMessage.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
}
