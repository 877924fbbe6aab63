/*
 * A scroll panel whose Init does nothing, leaving its content as placed.
 */
using UnityEngine;
using tk2dRuntime.TileMap;
using DG.Tweening;
using SmartLocalization.Editor;

public class HorizontalRankingItem : HorizontalScrollItem
{
    public override void Init(int numberData)
    {
    }
}
