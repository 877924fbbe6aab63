// Stand-in for tk2d's tk2dUIMask (no tk2d here): a depth mask; nothing renders.
using UnityEngine;

public class tk2dUIMask : MonoBehaviour
{
}
