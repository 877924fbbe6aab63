using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fixed set of dots shared by the throw queue and the circle. The list must be filled before any
/// GameplayController.Awake, which subscribes to every dot once.
/// </summary>
public class DotsPool : MonoBehaviour
{
    [SerializeField]
    private List<GameDot> dots = new List<GameDot>();

    public List<GameDot> Dots
    {
        get { return dots; }
        set { dots = value; }
    }

    /// <summary>
    /// Brings every dot back under the pool with its collider off; only dots on the circle collide.
    /// </summary>
    public void Reset()
    {
        foreach (GameDot dot in dots)
        {
            dot.transform.parent = transform;
            dot.transform.position = transform.position;
            dot.transform.rotation = Quaternion.identity;
            dot.GetComponent<CircleCollider2D>().enabled = false;
        }
    }
}
