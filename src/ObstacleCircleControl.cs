/*
 * Lays out a fixed set of obstacle items around a circle from level data and forwards the rotation
 * and movement commands to the active ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleCircleControl : MonoBehaviour
{
    [SerializeField]
    private tk2dSprite[] itmObjects;
    [SerializeField]
    private ObstacleCircleItem[] itmParents;

    private int activeCount;
    private int chunkIdx;
    private bool changeRotOnThrow;

    public void Init(List<CircleObstacle> obstacles, bool changeRotOnThrow)
    {
        this.changeRotOnThrow = changeRotOnThrow;

        activeCount = 0;
        chunkIdx = 0;
        for (int i = 0; i < itmParents.Length; i++)
        {
            if (i < obstacles.Count)
            {
                activeCount++;
                itmParents[i].gameObject.SetActive(true);
                List<tk2dSprite> spritesRefs = new List<tk2dSprite>();
                // Sprites are handed out in consecutive chunks. For sizes 2 and 3, parent 0 gets
                // sprites 0–1 and parent 1 gets 2–4.
                for (int j = chunkIdx; j < chunkIdx + obstacles[i].size; j++)
                    spritesRefs.Add(itmObjects[j]);
                itmParents[i].Init(obstacles[i], spritesRefs, changeRotOnThrow);
                chunkIdx += obstacles[i].size;
            }
            else
                itmParents[i].gameObject.SetActive(false);
        }

        //disable other items
        for (int i = chunkIdx; i < itmObjects.Length; i++)
            itmObjects[i].gameObject.SetActive(false);
    }

    public void ChangeRotation()
    {
        if (!changeRotOnThrow)
            return;
        // Only the first activeCount parents are active. The rest were hidden in Init.
        for (int i = 0; i < activeCount; i++)
            itmParents[i].ChangeRotation();
    }

    public void SetMove(bool val)
    {
        for (int i = 0; i < activeCount; i++)
            itmParents[i].SetMove(val);
    }
}
