/*
 * Keyframed bone scale stored as time, x, y triples; key values multiply the bone's setup scale,
 * are eased between keys and blended in by alpha.
 */
using System.Collections.Generic;
namespace Spine {
	public class ScaleTimeline : TranslateTimeline {
		public ScaleTimeline (int frameCount)
			: base(frameCount) {
		}

		override public void Apply (Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha) {
			float[] frames = this.frames;
			if (time < frames[0]) return; // Time is before first frame.

			Bone bone = skeleton.bones[boneIndex];

			if (time >= frames[frames.Length - 3]) { // Time is after last frame.
				// With setup scaleX 2 and a last key of 1.5 the target is 3; from a current 2 at
				// alpha 0.5 the result is 2.5.
				bone.scaleX += (bone.data.scaleX * frames[frames.Length - 2] - bone.scaleX) * alpha;
				bone.scaleY += (bone.data.scaleY * frames[frames.Length - 1] - bone.scaleY) * alpha;
				return;
			}

			// Interpolate between the last frame and the current frame.
			int i = Animation.binarySearch(frames, time, 3);

			float lastX = frames[i - 2];
			float lastY = frames[i - 1];
			float frameTime = frames[i];
			float percent = 1 - (time - frameTime) / (frames[i + PREV_FRAME_TIME] - frameTime);
			// i / 3 - 1 is the index of the key before time, which selects that segment's curve.
			percent = GetCurvePercent(i / 3 - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

			bone.scaleX += (bone.data.scaleX * (lastX + (frames[i + FRAME_X] - lastX) * percent) - bone.scaleX) * alpha;
			bone.scaleY += (bone.data.scaleY * (lastY + (frames[i + FRAME_Y] - lastY) * percent) - bone.scaleY) * alpha;
		}
	}
}
