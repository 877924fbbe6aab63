/*
 * Declares a GamePin subtype that adds no members.
 */
using UnityEngine;

public class CircleBonusPin : GamePin
{
}
