/*
 * Moves up to two horizontal bar obstacles back and forth. Init sizes and places one sliced sprite
 * per Obstacle entry and hides the rest. After SetMove(true), Update slides each active bar at its
 * speed and reverses it at plus or minus its end position.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleControl : MonoBehaviour {
	
	[SerializeField]
	private tk2dSlicedSprite[] obstacles;
	/// <summary>
	/// These arrays have a fixed length of two, so the serialized obstacles array may hold at most
	/// two sprites.
	/// </summary>
	private BoxCollider2D[] colliders = new BoxCollider2D[2];
	private int activeCount;
	private float[] speeds = new float[2];
	private float[] endPositions = new float[2];

	private bool bMove;

	// Use this for initialization
	void Awake () {
		for(int i=0; i< obstacles.Length; i++)
		{
			colliders[i] = obstacles[i].GetComponent<BoxCollider2D>();
		}

	}

	public void Init(List<Obstacle> obsItems)
	{
		bMove = false;
		activeCount = 0;

		for(int i=0; i< obstacles.Length; i++)
		{
			if(i < obsItems.Count)
			{
				obstacles[i].gameObject.SetActive(true);
				obstacles[i].dimensions = new Vector2(obsItems[i].size, obstacles[i].dimensions.y);
				obstacles[i].transform.position = new Vector3(obsItems[i].startPos / 100, obstacles[i].transform.position.y, obstacles[i].transform.position.z);
				colliders[i].size = new Vector2(obstacles[i].dimensions.x / 100 - 0.2f, colliders[i].size.y);
				// Example: size 200 gives a collider width of 200/100 - 0.2 = 1.8 and an end
				// position of 7.20 - 100/100 = 6.2. The bar's edge therefore stops at X = ±7.20.
				endPositions[i] = (7.20f - (obstacles[i].dimensions.x / 2) / 100);

				if(obsItems[i].isRight)
					speeds[i] = obsItems[i].speed * 12.5f;
				else
					speeds[i] = obsItems[i].speed * -12.5f;

				activeCount++;
			}
			else
			{
				obstacles[i].gameObject.SetActive(false);
			}
			

		}
	}

	public void SetMove(bool val)
	{
		bMove = val;
	}

	// Update is called once per frame
	void Update () {

		if(bMove)
		{
			if(activeCount == 0)
				return;
			
			// Active bars are always indices 0 to activeCount-1, because Init fills them in order.
			for(int i=0; i< activeCount; i++)
			{
				obstacles[i].transform.position = new Vector3(obstacles[i].transform.position.x + speeds[i] * Time.smoothDeltaTime, obstacles[i].transform.position.y, obstacles[i].transform.position.z);

				if(obstacles[i].transform.position.x >= endPositions[i])
				{
					speeds[i] *= -1f;
					obstacles[i].transform.position = new Vector3(endPositions[i], obstacles[i].transform.position.y, obstacles[i].transform.position.z);
				}
				else if(obstacles[i].transform.position.x <= -endPositions[i])
				{
					speeds[i] *= -1f;
					obstacles[i].transform.position = new Vector3(-endPositions[i], obstacles[i].transform.position.y, obstacles[i].transform.position.z);
				}
				
			}
		}
		
	}
}
