// Stand-in for the Spine runtime's CurveTimeline (only what src/Spine calls).
using System.Collections.Generic;
namespace Spine {
	/// <summary>
	/// A timeline whose segments between keys are eased. No curves are set by the callers, so
	/// every segment is linear.
	/// </summary>
	public abstract class CurveTimeline : Timeline {
		public CurveTimeline (int frameCount) {
		}

		/** Eases percent (0..1 through the segment that starts at key frameIndex): linear. */
		public float GetCurvePercent (int frameIndex, float percent) {
			return percent;
		}

		public abstract void Apply (Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha);
	}
}
