/*
 * Serializable data classes describe a level's circle and its extras: lists of rotation speeds and
 * times, dot and color indices, two pattern choices, image decors, cover parts and their rotation,
 * a Positioner scale setting, and horizontal Obstacle entries. They hold no behaviour of their
 * own; ObstacleControl and PositionerController read them when a level starts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Circle
{
	public bool timeRotations;
	public List<float> seconds;
	public List<float> rotations;

	public bool changeRotationOnThrow;

	public List<int> dots;
	public List<int> colorsLayer1;
	public List<int> colorsLayer2;

	public Pattern pattern;

	public Pattern pattern2;

	public float minRotation = 10f;
	public float maxRotation = 1000f;
	public float stepRotation = 1f;

	public float colorRottDiff;
	public float colorRottDiff2;
	public List<CircleImgDecor> circleImgDecors;

	public List<Cover> coverParts;
	public CoverRotation coverRotation;
	
	public Positioner positioner;

	public List<Obstacle> obstacles;

	public bool matchStartDotsColor = false;

	/// <summary>
	/// Every list except circleImgDecors is created empty, both patterns are set to Standard, and
	/// both color differences are set to zero, so a new circle has no rotations, dots or obstacles.
	/// </summary>
	public Circle()
	{
		seconds = new List<float>();
		rotations = new List<float>();
		dots = new List<int>();
		obstacles = new List<Obstacle>();
		coverParts = new List<Cover>();
		coverRotation = new CoverRotation(false);
		changeRotationOnThrow = false;
		pattern = Pattern.Standard;
		positioner = new Positioner();
		colorRottDiff = 0f;
		colorRottDiff2 = 0f;
		pattern2 = Pattern.Standard;

		colorsLayer1 = new List<int>();
		colorsLayer2 = new List<int>();
	}

	public enum Pattern
	{
		Standard,
		Lines3x6x,
		Lines4x8x,
		Lines5x10x,
		Lines6x12x
	}
}

[Serializable]
public class Cover
{
	public int degrees;
}

[Serializable]
public class Positioner
{
	public bool enabled;
	public float speed;
	public float minScale;
	public float maxScale;	

	/// <summary>
	/// These defaults feed PositionerController.Init. With speed 0.1, the scale takes 0.25 / 0.1 =
	/// 2.5 seconds to go from 1 down to 0.75.
	/// </summary>
	public Positioner()
	{
		minScale = 0.75f;
		maxScale = 1f;
		speed =0.1f;
	}
}

[Serializable]
public class CoverRotation
{
	public bool bRotate;
	public List<float> speeds;
	public List<float> times;
	public CoverRotation (bool rotate)
	{
		bRotate = rotate;
		speeds = new List<float>();
		times = new List<float>();
		
	}
}
[Serializable]
public class Pin
{
	public Type type;
	public int color;

	public Pin(int color, Type type)
	{
		this.color = color;
		this.type = type;
	}

	public enum Type
	{
		None,
		Finisher
	}
}

[Serializable]
public class CircleImgDecor
{
	public string spriteName;
	public Vector2 position;
	public Color color = Color.white;
}

[Serializable]
public class Obstacle
{
	/// <summary>
	/// ObstacleControl uses size as the sprite width and startPos / 100 as the world X. isRight
	/// makes the first move go toward positive X.
	/// </summary>
	public float size;
	public float startPos;
	public float speed;
	public bool isRight;

	public Obstacle(float startX, float size, float speed, bool isRight)
	{
		this.size = size;
		this.speed = speed;
		this.isRight = isRight;
		startPos = startX;
	}
}
