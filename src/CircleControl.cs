using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The spinning circle of the arcade, bonus and endless modes. Its transform is the circle centre;
/// dots on the circle are parented under rotationParent so they turn with it, and the cover stays
/// outside it.
/// </summary>
public class CircleControl : MonoBehaviour
{
    /// <summary>
    /// Distance of the circle's dots from the centre, the aim marker's full reach.
    /// </summary>
    public const float Radius = PositionerController.MaxDistance;

    [SerializeField]
    private CircleColorsControl colorsController;
    [SerializeField]
    private Transform rotationParent;
    [SerializeField]
    private CoverControl cover;

    private CircleRotationHelper rotationHelper;
    private bool bMove;

    public CoverControl CoverController
    {
        get { return cover; }
    }

    public Transform RotationParent
    {
        get { return rotationParent; }
    }

    public bool IsMoving
    {
        get { return bMove; }
    }

    public void Init(Circle circle, CircleRotationHelper rotationHelper)
    {
        this.rotationHelper = rotationHelper;
        bMove = false;
        // Unrotated, so the colour lookups for the start dots measure from the circle's own angles.
        rotationParent.localEulerAngles = Vector3.zero;

        colorsController.Init(circle.pattern, circle.colorsLayer1, circle.colorRottDiff, circle.pattern2, circle.colorsLayer2,
                              circle.colorRottDiff2, circle.circleImgDecors);
        cover.Init(circle.coverParts, circle.coverRotation);
    }

    /// <summary>
    /// Puts the level's start dots on the circle. Each starts at the bottom and turns to its angle;
    /// the controller gets ConnectComplete when it is there.
    /// </summary>
    public void InitDots(List<GameDot> dots, Circle circle)
    {
        for (int i = 0; i < circle.dots.Count; i++)
        {
            int color = circle.matchStartDotsColor ? colorsController.GetCurrentColor(-circle.dots[i]) : 0;
            dots[i].InitPosition(rotationParent, Vector3.down * Radius);
            dots[i].Init(color, true, string.Empty, 0);
            dots[i].AddToCircle(rotationParent, true);
            dots[i].connectDirection = Vector3.forward;
            dots[i].StartToRotateToTarget(i, circle.dots[i], rotationParent);
        }
    }

    public void SetMove(bool val)
    {
        bMove = val;
        cover.SetMove(val);
    }

    /// <summary>
    /// Colour diff degrees clockwise from the landing point, the bottom of the circle.
    /// </summary>
    public int GetCurrentColor(float diff)
    {
        return colorsController.GetCurrentColor(diff);
    }

    public void AddDot(GameDot dot)
    {
        dot.AddToCircle(rotationParent, true);
    }

    private void Update()
    {
        if (bMove)
        {
            rotationParent.Rotate(Vector3.forward * Time.smoothDeltaTime * rotationHelper.GetCurrentSpeed());
            rotationHelper.AddTimeDelta(Time.deltaTime);
        }
    }
}
