/*
 * ScriptableObject holding one level's data: the circle layout, per-player pin lists, per-player
 * throw-dot color lists, and the circle obstacles.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level : ScriptableObject
{
	[SerializeField]
	public int number;
	public string lvlNameKey;
	public string label;
	public Circle circle;	
	public List<Pin> pinsP1;
	public List<Pin> pinsP2;
	public List<int> throwDotColors;
	public List<int> throwDotColorsP2;
	public List<CircleObstacle> circleObstacles;

	/// <summary>
	/// Replaces every collection with an empty one. lvlNameKey and label keep their current values.
	/// </summary>
	public void Init(int number)
	{
		this.number = number;
		circle = new Circle();
		circleObstacles = new List<CircleObstacle>();
		throwDotColors = new List<int>();
		throwDotColorsP2 = new List<int>();
		pinsP1 = new List<Pin>();
		pinsP2 = new List<Pin>();
	}
}
