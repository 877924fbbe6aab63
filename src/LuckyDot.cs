using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// One of the lucky wheel's dots. LaunchDot flies it to landingPoint on the wheel's rim, sticks it
/// into the turning wheel and calls back; RestartDot puts it back where it started.
/// </summary>
public class LuckyDot : MonoBehaviour
{
    #region EXPOSED
    /// <summary>
    /// The turning circle the dot sticks into.
    /// </summary>
    public Transform wheel;
    /// <summary>
    /// Where the dot lands; must not turn with the wheel.
    /// </summary>
    public Transform landingPoint;
    public float flightTime = 0.1f;
    #endregion

    private bool remembered;
    private Transform startParent;
    private Vector3 startLocalPosition;
    private Quaternion startLocalRotation;
    private Tween flight;

    private void Awake()
    {
        Remember();
    }

    public void RestartDot()
    {
        Remember();
        // A flight cut short never calls back.
        if (flight != null)
        {
            flight.Kill();
            flight = null;
        }
        transform.SetParent(startParent, false);
        transform.localPosition = startLocalPosition;
        transform.localRotation = startLocalRotation;
    }

    public void LaunchDot(Action onLanded)
    {
        Remember();
        flight = transform.DOMove(landingPoint.position, flightTime, false).SetEase(Ease.Linear).OnComplete(() =>
        {
            flight = null;
            transform.SetParent(wheel, true);
            if (onLanded != null)
            {
                onLanded();
            }
        });
    }

    private void Remember()
    {
        if (remembered)
        {
            return;
        }
        remembered = true;
        startParent = transform.parent;
        startLocalPosition = transform.localPosition;
        startLocalRotation = transform.localRotation;
    }
}
