/*
 * Serializable circle obstacle. The constructor seeds one speed of 100 lasting time 1, so
 * ObstacleCircleItem spins it steadily unless more speed/time pairs are added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CircleObstacle {

	public int size;
	public float startAngle;

	public List<float> speeds;
	public List<float> times;

	public CircleObstacle(float startAngle, int size)
	{
		this.size = size;

		speeds = new List <float>();
		times = new List <float>();

		this.startAngle = startAngle;

		speeds.Add(100f);
		times.Add(1f);

	}

}
