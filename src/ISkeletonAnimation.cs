/*
 * Spine skeleton component contract: three bone-update events taking a SkeletonRenderer, plus
 * LateUpdate.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public delegate void UpdateBonesDelegate(SkeletonRenderer skeletonRenderer);

public interface ISkeletonAnimation
{
    event UpdateBonesDelegate UpdateLocal;
    event UpdateBonesDelegate UpdateWorld;
    event UpdateBonesDelegate UpdateComplete;
    void LateUpdate();
}
