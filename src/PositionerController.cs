/*
 * Scales this object to set a throw distance, in two modes. Init(Positioner) turns a pulse on or
 * off; when on, Update swings the uniform scale between minScale and maxScale after SetMove(true).
 * Init() instead sets a fixed scale from Level, which LevelUp raises up to 3. GetFinalPosition
 * converts the current scale into a world Y.
 */
using DG.Tweening;
using UnityEngine;

public class PositionerController : MonoBehaviour
{
	
	public const float Distance1 = 2.52f;
	public const float Distance2 = 3.37f;
	public const float Distance3 = 4.22f;
	public const float  MaxDistance = 4.22f;
	
	[SerializeField]
	private GameObject[] sprites;

	private bool isEnabled;
	private bool bMove;
	private float speed;
	private float minScale;
	private float maxScale;
	private bool scaledown = true;
	private int level;

	public void Init(Positioner pos)
	{
		if (pos == null)
		{
			isEnabled = false;
		}
		else
		{
			isEnabled = pos.enabled;
			if (isEnabled)
			{
				speed = pos.speed;
				minScale = pos.minScale;
				maxScale = pos.maxScale;
				transform.localScale = Vector3.one * maxScale;
			}
		}
		
		bMove = false;
		for (int i = 0; i < sprites.Length; i++)
		{
			sprites[i].SetActive(isEnabled);
		}
	}

	public void SetMove(bool val)
	{
		bMove = val;
	}
	
	private void Update()
	{
		if(!isEnabled) return;
		if(!bMove) return;

		if(scaledown)
		{
			transform.localScale -= Vector3.one * speed * Time.smoothDeltaTime;
			if(transform.localScale.x < minScale)
			{
				transform.localScale = Vector3.one * minScale;
				scaledown = false;
			}
		}
		else
		{
			transform.localScale += Vector3.one * speed * Time.smoothDeltaTime;
			if(transform.localScale.x > maxScale)
			{
				transform.localScale = Vector3.one * maxScale;
				scaledown = true;
			}
		}
	}

	public float GetFinalPosition()
	{
		if (!isEnabled)
		{
			return -2.41f;
		}
		
		// Example: at scale 0.75 the result is transform y minus 0.75 * 4.22 = 3.165.
		return transform.position.y - transform.localScale.y * MaxDistance;
	}

	public int Level
	{
		get { return level; }
		private set
		{
			level = value;
			// Scale is the level's distance divided by MaxDistance. Level 1 gives 2.52/4.22 ≈
			// 0.597, level 2 ≈ 0.799, and level 3 exactly 1.
			transform.localScale = Vector3.one * (GetDistance(level)/ MaxDistance);
		}
	}

	public float GetCurrentDistance()
	{
		return GetDistance(Level);
	}

	public float GetDistance(int level)
	{
		
		switch (level)
		{
			case 1:
				return Distance1;
			case 2:
				return Distance2;
			case 3:
				return Distance3;
			default:
				return Distance3;
		}
	}
	
	// Use this for initialization
	public void Init()
	{
		bMove = false;
		for (int i = 0; i < sprites.Length; i++)
		{
			sprites[i].SetActive(true);
		}
		
		this.Level = 1;
	}

	public void LevelUp()
	{
		if (Level < 3)
		{
			this.Level++;
		}
	}

}
