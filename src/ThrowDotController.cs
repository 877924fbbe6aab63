/*
 * Keeps a player's queue of dots stacked one unit apart below this transform and throws them from
 * the top. Arcade play keeps thrown dots in the list and advances currentThrow. Endless play
 * removes each thrown dot and appends new ones. Each throw slides the rest up with a 0.1 second
 * tween. The step-back methods return a dot and unlock ScreenGameplay.INPUT_LOCK after a delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ThrowDotController : MonoBehaviour
{
	/// <summary>
	/// This counter is static, so all instances share it. Each Init overwrites it with its own dot
	/// count, and WasLastThrown tests it for zero.
	/// </summary>
	public static int DOTS_COUNTER = 0;
	
	private int totalDots;
	public int currentThrow;
	private int endlessNumber;
	
	private List<GameDot> dots;

	private GameDot lastRemovedDot;

	public void Init(List<GameDot> dots, List<int> colors, bool upDown = false)
	{
		this.dots = dots;
		int labelNumber; 
		float start = 0;
		for (int i = 0; i < dots.Count; i++)
		{
			// Labels count down, so three dots read 3, 2, 1 from y 0 to -2. colors must have at
			// least dots.Count entries.
			labelNumber = dots.Count - i;
			dots[i].InitPosition(transform, new Vector3(0, start, 0));
			dots[i].Init(colors[i], false, labelNumber.ToString(), 0);

			if (upDown)
			{
				dots[i].InitRotation(180);
				dots[i].player2 = true;
			}
			else
			{
				dots[i].InitRotation(0);
				dots[i].player2 = false;
			}

			start--;
		}

		totalDots = dots.Count;
		currentThrow = 0;
        DOTS_COUNTER = dots.Count;
	}

	public void InitEndless(List<GameDot> dots, List<int> colors, bool upDown = false)
	{
		this.dots = dots;
		float start = 0;
		for (int i = 0; i < dots.Count; i++)
		{
			// Endless labels count up, and endlessNumber ends at the dot count, so AddEndlessDot
			// continues from the next number.
			endlessNumber = i + 1;
			dots[i].InitPosition(transform, new Vector3(0,start, 0));
			dots[i].InitRotation(0);
			dots[i].Init(colors[i], false, endlessNumber.ToString(), 0);
			start--;

			if (upDown)
			{
				dots[i].InitRotation(180);
			}
			else
			{
				dots[i].InitRotation(0);
			}
		}
	}

	public void ThrowDot(PositionerController pc, bool upDown = false)
	{
		if (currentThrow < totalDots)
		{
			dots[currentThrow].PlaySound(SoundManager.Instance.soundPin);
			dots[currentThrow++].Throw(pc, upDown);

			lastRemovedDot = dots[currentThrow - 1];

			int targetY = 0;


			// Example: with five dots, the first throw sets currentThrow to 1 and moves dots 1 to
			// 4 to y 0, -1, -2, -3.
			for (int i = currentThrow; i < dots.Count; i++)
			{
				dots[i].transform.DOLocalMoveY(targetY, 0.1f);
				targetY--;
			}
		}
	}
	
	public void ThrowDotEndless(PositionerController pc, bool upDown = false)
	{
		currentThrow++;
		dots[0].PlaySound(SoundManager.Instance.soundPin);
		dots[0].Throw(pc, upDown);


		lastRemovedDot = dots[0];
		dots.RemoveAt(0);

		for (int i = 0; i < dots.Count; i++)
		{
			dots[i].transform.DOLocalMoveY(-i, 0.1f);
		}
	}

	public void StepBackEndless()
	{
		// Only the most recent dot can be restored, because lastRemovedDot holds a single
		// reference.
		dots.Insert(0, lastRemovedDot);
		dots[0].transform.parent = transform;
		dots[0].stick.SetActive(false);
		dots[0].transform.DOLocalMoveY(0, 0.25f).SetDelay(.1f);
		for (int i = 1; i < dots.Count; i++)
		{
			dots[i].transform.DOLocalMoveY(i * -1f, 0.2f).SetDelay(.1f);
		}

		StartCoroutine(InputLockDelay());
	}

	public void StepBackArcade()
	{
		dots[currentThrow - 1].transform.parent = transform;
		dots[currentThrow - 1].stick.SetActive(false);
		dots[currentThrow - 1].transform.DOLocalMoveY(0, 0.25f).SetDelay(.1f);

		int targetY = 0;
		for (int i = currentThrow - 1; i < dots.Count; i++)
		{
			dots[i].transform.DOLocalMoveY(targetY, 0.2f).SetDelay(.1f);
			targetY--;
		}

		currentThrow--;
        DOTS_COUNTER += 1;
		StartCoroutine(InputLockDelay());
	}

	private IEnumerator InputLockDelay()
	{
		// 0.38 seconds outlasts the returning dot's 0.1 second delay plus its 0.25 second tween.
		yield return new WaitForSeconds(.38f);
		ScreenGameplay.INPUT_LOCK = false;
	}

	public void AddEndlessDot(GameDot dot, int color, bool updown = false)
	{
		dots.Add(dot);
		endlessNumber++;
		dot.InitPosition(transform, new Vector3(0, (dots.Count - 1) * -1, 0));
		dot.Init(color, false, endlessNumber.ToString(), 0);
		if (updown)
		{
			dot.InitRotation(180);
		}
		else
		{
			dot.InitRotation(0);
		}
	}

	public void StepBack(GameDot dot)
	{
		dots.Insert(0, dot);
		dots[0].transform.parent = transform;
		dots[0].transform.DOLocalMoveY(0, 0.5f).SetDelay(.2f);
		for (int i = 1; i < dots.Count; i++)
		{
			dots[i].transform.DOLocalMoveY(i * -1, 0.4f).SetDelay(.2f);
		}
	}

	public bool WasLastThrown()
	{
		Debug.Log("Was last thrown " + (DOTS_COUNTER == 0) + " " + DOTS_COUNTER);
		return DOTS_COUNTER == 0;
	}

	public void AddDotArcade(GameDot dot, bool updown)
	{
		// Places the dot just below the unthrown ones. Example: with five dots and two thrown, the
		// three left sit at y 0, -1, -2, and this one goes to -3.
		dot.InitPosition(transform, new Vector3(0, -1f * (dots.Count - currentThrow), 0));
		dot.Init(dot.ColorType, false, dot.Number, 0);
		if (updown)
		{
			dot.InitRotation(180);
		}
		else
		{
			dot.InitRotation(0);
		}

		dots.Add(dot);
		totalDots = dots.Count;
	}

	public void SetMega(int idx, int val)
	{
		dots[idx].SetMega(val);
	}

	public bool ModifyNextDot(int colorType, int val = 0)
	{
		// Recolors the fourth unthrown dot, or the last dot when fewer remain. With currentThrow 2
		// and five dots it picks index 4. Returns false once all dots are thrown.
		if(currentThrow+3 < dots.Count)
		{
			dots[currentThrow + 3].SetColorType(colorType);
			return true;
		}
		else if(currentThrow < dots.Count)
		{
			dots[dots.Count-1].SetColorType(colorType);
			return true;
		}
		return false;
	}
}
