/*
 * Drives a rotating circle that holds pins. Init builds colours, obstacles and starting pins from
 * a Circle definition, and Update then turns rotationParent at the rotation helper's speed while
 * isRotating is set. Pins are parented to rotationParent so they turn with it, and each frame
 * their heads are reset to world rotation so they stay upright. CanAdd and GetRandomAngle treat
 * each full-scale pin as taking up 9 degrees on either side of its angle.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class CircleController : MonoBehaviour
{
	public const float MinRadius = 2f;
	public const float MaxRadius = 3.89f;

    /// <summary>
    /// Distance of pins from the centre. FinalPinPosition subtracts it from the centre's y, giving
    /// the circle's lowest point.
    /// </summary>
    public const float MaxMagnitude = 4.2200003f;

    [SerializeField]
    private CircleColorsControl colorsController;

    [SerializeField]
    private Transform rotationParent;

    [SerializeField]
    private PositionerController positioner;

    [SerializeField]
    private ObstacleControl obstaclesLocalPlayer;

    [SerializeField]
    private ObstacleControl obstaclesOpponentPlayer;
    
    [SerializeField]
    private CoverControl cover;

    [SerializeField]
    private ObstacleCircleControl obstacleCircleController;

    [SerializeField]
    private FinisherEffect finisherEffect;

    private List<GamePin> dots = new List<GamePin>();

    private CircleRotationHelper rotationHelper;
    private bool _isRotating;

    public bool isRotating
    {
        get
        {
            return _isRotating;
        }
        // Also starts or stops obstacle motion, so setting this has a side effect.
        set
        {
            _isRotating = value;
            obstacleCircleController.SetMove(value);
        }
    }

    public float CurrentRotation
    {
        get
        {
            return rotationParent.localEulerAngles.z;
        }
    }

    public int GetCurrentColor(float diff)
    {
        return colorsController.GetCurrentColor(diff);
    }

    /// <summary>
    /// Only pins at full x scale count. With angle 100 and a pin at 105, the difference of 5 is
    /// under 9, so the result is false.
    /// </summary>
    public bool CanAdd(float angle)
    {
        foreach (GamePin item in dots)
        {
            if (item.transform.localScale.x >= 1)
            {
                if (Mathf.Abs(Mathf.DeltaAngle(angle, item.transform.localRotation.eulerAngles.z)) < 9f)
                    return false;
            }
        }

        return true;
    }

	private Circle circleDef;

	public int CurrentColor
	{
		get
		{
            return colorsController.GetCurrentColor(0);
		}
	}

	public float FinalPinPosition
	{
		get
		{
            return rotationParent.transform.position.y - MaxMagnitude;
		}
	}

	public float SmoothTime
	{
		get;
		private set;
	}

	public void Init(Circle circle, List<CircleObstacle> circleObstacles, float angle)
	{
		this.circleDef = circle;

        colorsController.Init(circle.pattern, circle.colorsLayer1, circle.colorRottDiff, circle.pattern2, circle.colorsLayer2, circle.colorRottDiff2, 
                                                                       circle.circleImgDecors);

        obstacleCircleController.Init(circleObstacles, circle.changeRotationOnThrow);

		dots.Clear();

        // Rotation is zeroed before pins are parented, then set to the requested angle afterwards,
        // so pins are placed at their angles relative to an unrotated circle.
        rotationParent.eulerAngles = Vector3.zero;

        List<GamePin> pool = CPNPlayerController.PinsPool.GetPins(circle.dots.Count);
        for (int i = 0; i < circle.dots.Count; i++)
        {
            pool[i].transform.parent = rotationParent;
            // Without matchStartDotsColor, each starting pin gets colour 0; with it, the colour is
            // sampled at the pin's negated angle.
            if (!circleDef.matchStartDotsColor)
            {
                pool[i].InitCircle(0, circle.dots[i], MaxMagnitude, 1f);
            }
            else
            {
                pool[i].InitCircle(colorsController.GetCurrentColor(-circle.dots[i]), circle.dots[i], MaxMagnitude, 1f);
            }

            dots.Add(pool[i]);
        }

        rotationHelper = new CircleRotationHelper();
        rotationHelper.Init(circle.rotations, circle.seconds, false);

        rotationParent.eulerAngles = new Vector3(0, 0, angle);
		SmoothTime = 0;
		isRotating = false;

        // Must follow the isRotating assignment, whose setter just stopped the obstacles; they
        // move even while the circle stands still.
        obstacleCircleController.SetMove(true);
	}

	void Update ()
	{
		if(isRotating)
		{
			// Rotation steps by smoothDeltaTime while the helper's clock advances by deltaTime.
			SmoothTime += Time.smoothDeltaTime;
            rotationParent.Rotate(Vector3.forward * Time.smoothDeltaTime * rotationHelper.GetCurrentSpeed());
			rotationHelper.AddTimeDelta(Time.deltaTime);

			UpdatePins();
		}
	}

	void UpdatePins()
	{
		foreach (GamePin dot in dots)
			dot.Pinhead.transform.rotation = Quaternion.identity;
	}

    public void AddPin(GamePin pin, float angle, float pinDeltaTime)
    {
		pin.transform.parent = rotationParent;
        pin.InitCircle(angle, MaxMagnitude, 1f);

		dots.Add(pin);

        // The finisher effect shows only while the circle is rotating.
        if (pin.Type == Pin.Type.Finisher && isRotating)
            finisherEffect.Show();
	}

    public float GetRandomAngle(float angle, float max)
    {
        #region Random by colors

        // Shrinks max in 0.5-degree steps until the colour at 180 plus or minus max, depending on
        // the spin direction, equals the colour at 180. If no match is found, the loop ends once
        // max reaches zero or below.
        int color = colorsController.GetCurrentColor(180);

        while (max > 0)
        {
            if (rotationHelper.GetCurrentSpeed() > 0)
            {
                if (color == colorsController.GetCurrentColor(180f + max))
                    break;
            }
            else
            {
                if (color == colorsController.GetCurrentColor(180f - max))
                    break;
            }

            max -= 0.5f;
        }

        // Pins ahead of the chosen side narrow the range further, e.g. with positive speed a pin
        // at diff -20 and max 30 gives max = 20 - 9 = 11.
        foreach (GamePin dot in dots)
        {
            if (dot.transform.localScale.x >= 1)
            {
                float diff = Mathf.DeltaAngle(angle, dot.transform.localRotation.eulerAngles.z);

                if (rotationHelper.GetCurrentSpeed() > 0)
                {
                    if (diff < 0 && diff > -max - 9f)
                        max = -diff - 9f;
                }
                else
                {
                    if (diff > 0 && diff < max + 9f)
                        max = diff - 9f;
                }
            }
        }

        // Positive speed offsets the angle downward, anything else upward, by a random amount up
        // to max.
        if (rotationHelper.GetCurrentSpeed() > 0)
            return angle - UnityEngine.Random.Range(0f, max);

        return angle + UnityEngine.Random.Range(0f, max);

        #endregion
    }
}
