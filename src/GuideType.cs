/*
 * Declares four guide kinds: boom, wood, fly and fire.
 */
using UnityEngine;

public enum GuideType
{
    BOOM, WOOD, FLY, FIRE
}
