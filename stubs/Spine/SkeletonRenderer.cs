// Stand-in for the Spine Unity runtime's SkeletonRenderer (named by src/ISkeletonAnimation.cs).
namespace Spine.Unity {
	public class SkeletonRenderer : UnityEngine.MonoBehaviour {
	}
}
