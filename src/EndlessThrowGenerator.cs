/*
 * Produces the sequence of color codes for thrown dots in endless mode, where -2 marks a rainbow
 * dot. Init resets the state and fills StartColors, one entry per pooled dot, and GetNextColor
 * then carries on from the same counter. GetColor must see every index in order, because both the
 * color-count thresholds and the rainbow windows are matched by exact index equality.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndlessThrowGenerator
{
    private int currGenIdx;
    private int currRainbowIdx;
    private DotsPool dotsPool;
    /// <summary>
    /// Each index reached here adds one color to the random pool. Starting from 3, indexes 20, 40,
    /// 60 and 80 raise it to 7, and it stays at 7 after that.
    /// </summary>
    private int[] colorLimits = new int[]{20, 40, 60, 80};
    private int colorLimitIdx;
    private int colorCount;
    private List<int> startColors;

    public EndlessThrowGenerator(DotsPool dots)
    {
        dotsPool = dots;
        startColors = new List<int>();
    }

    public List<int> StartColors { get { return startColors; } }

    public void Init(bool isTutorial)
    {
        currGenIdx = 0;
        // -1 means no rainbow dot until index 15 picks one.
        currRainbowIdx = -1;

        colorLimitIdx = 0;
        colorCount = 3;
        startColors.Clear();
        startColors = GetStartColors(isTutorial);
    }

    private List<int> GetStartColors(bool isTutorial)
    {
        List<int> colors = new List<int>();
        int start = 0;

        if (isTutorial)
        {
            // Tutorial runs open with three dots of color 2, and the loop then resumes at index 3
            // so later thresholds still line up.
            for (int i = 0; i < 3; i++)
            {
                colors.Add(2);
                currGenIdx++;
            }
            start = 3;
        }

        for (int i = start; i < dotsPool.Dots.Count; i++)
        {
            colors.Add(GetColor(i));
            currGenIdx++;
        }
        return colors;
    }

    //-2 rainbow
    private int GetColor(int idx)
    {
        if (idx == colorLimits[colorLimitIdx])
        {
            colorCount++;
            colorLimitIdx++;
            if (colorLimitIdx >= colorLimits.Length)
                colorLimitIdx = colorLimits.Length - 1;
        }

        // Every 15th index picks one rainbow position in its window, for example 15 picks a value
        // from 15 to 25.
        if (idx > 0 && idx % 15 == 0)
            InitNextRainbow(idx);

        if (idx == currRainbowIdx)
            return -2;

        return DataController.GameColors.GetRandomColor(colorCount);
    }

    //start-start+10
    private void InitNextRainbow(int startIdx)
    {
        // The int overload of Random.Range excludes its upper bound, so startIdx + 11 allows
        // offsets 0 to 10.
        currRainbowIdx = Random.Range(startIdx, startIdx + 11);
    }

    public int GetNextColor()
    {
        return GetColor(currGenIdx++);
    }
}
