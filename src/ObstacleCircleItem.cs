/*
 * Builds a circle obstacle from sprite chunks and spins it. Init fans the first size chunks 18
 * degrees apart under this transform, then turns the whole object to startAngle. After
 * SetMove(true), Update rotates it at the current speed entry. The speed index advances on a
 * timer, or only through outside ChangeRotation calls when changeRotOnThrow is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleCircleItem : MonoBehaviour
{
	private bool bMove;
	private int rotIdx;
	private int rotLastIdx;
	private float actTime;
	private CircleObstacle obstacle;
	private bool changeRotOnThrow;

	public void Init(CircleObstacle obstacle, List<tk2dSprite> chunks, bool changeRotOnThrow)
	{
		bMove = false;
		rotIdx = 0;
		rotLastIdx = obstacle.speeds.Count - 1;
		actTime = 0;
		this.obstacle = obstacle;
		this.changeRotOnThrow = changeRotOnThrow;

		// The parent is reset first so the chunk angles below are set against an unrotated parent.
		// The final turn to startAngle then carries the chunks along with it.
		transform.rotation = Quaternion.identity;
		if(obstacle.size == 1)
		{
			chunks[0].gameObject.SetActive(true);
			chunks[0].transform.parent = transform;
			chunks[0].transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			chunks[0].SetSprite("block_center_small");
		}
		else
		{
			float rotationZ;
			if (obstacle.size % 2 == 0)
			{
				// Centres the fan on the parent. Size 4 starts at 4/2 * -18 + 9 = -27, giving -27,
				// -9, 9, 27. Size 3 starts at -18, giving -18, 0, 18.
				rotationZ = ((obstacle.size / 2) * -18f) + 9;
			}
			else
			{
				rotationZ = (obstacle.size / 2) * -18f;
			}
			for (int i=0; i<obstacle.size; i++)
			{
				chunks[i].gameObject.SetActive(true);
				chunks[i].transform.parent = transform;
				chunks[i].transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, rotationZ));

				if (i == 0)
				{
					chunks[i].SetSprite(ScreenManager.Instance.darkThemeMenuController.getInGameCollection(), "block_left");
				}
				else if (i == obstacle.size - 1)
				{
					chunks[i].SetSprite(ScreenManager.Instance.darkThemeMenuController.getInGameCollection(), "block_right");
				}
				else
				{
					chunks[i].SetSprite(ScreenManager.Instance.darkThemeMenuController.getInGameCollection(), "block_center");
				}
				rotationZ += 18;
			}	
		}

		transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, obstacle.startAngle));
	}

	public void SetMove(bool val)
	{
		bMove = val;
	}

	public void ChangeRotation()
	{
		rotIdx++;
		if(rotIdx > rotLastIdx)
			rotIdx = 0;
	}
		
	private void Update()
	{
		if(bMove)
		{
			transform.Rotate(Vector3.forward * Time.smoothDeltaTime * obstacle.speeds[rotIdx]);

			if(changeRotOnThrow)
				return;
			
			if(rotLastIdx > 0)
			{
				actTime += Time.deltaTime;
				// times is indexed by the speed index, so times needs at least as many entries as
				// speeds.
				if(actTime >= obstacle.times[rotIdx])
				{
					// Subtracting keeps the overshoot, so a long frame does not delay the
					// following switch.
					actTime -= obstacle.times[rotIdx];
					ChangeRotation();
				}
			}
		}
	}
}
