/*
 * Keyframed bone rotation for Spine animations, stored as time/angle pairs in one flat array.
 * Apply finds the keys around the given time, eases between them and blends the result into the
 * bone by alpha, taking the shorter way round the circle.
 */
using System.Collections.Generic;
namespace Spine {
	public class RotateTimeline : CurveTimeline {
		protected const int PREV_FRAME_TIME = -2;
		protected const int FRAME_VALUE = 1;

		internal int boneIndex;
		internal float[] frames; // time, angle, ...

		public RotateTimeline (int frameCount)
			: base(frameCount) {
			frames = new float[frameCount << 1];
		}

		public int BoneIndex {
			set { boneIndex = value; }
			get { return boneIndex; }
		}

		public float[] Frames {
			set { frames = value; }
			get { return frames; }
		}

		/** Sets the time and angle of the specified keyframe. */

		public void SetFrame (int frameIndex, float time, float angle) {
			frameIndex <<= 1;
			frames[frameIndex] = time;
			frames[frameIndex + 1] = angle;
		}

		override public void Apply (Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha) {
			float[] frames = this.frames;
			if (time < frames[0]) return; // Time is before first frame.

			Bone bone = skeleton.bones[boneIndex];

			if (time >= frames[frames.Length - 2]) { // Time is after last frame.
				// Target is setup rotation plus the last key's angle, wrapped into [-180, 180]:
				// target 170 against current -170 gives 340, which becomes -20.
				float amount = bone.data.rotation + frames[frames.Length - 1] - bone.rotation;
				while (amount > 180) amount -= 360;
				while (amount < -180) amount += 360;
				bone.rotation += amount * alpha;
				return;
			}

			// Interpolate between the last frame and the current frame.
			int frameIndex = Animation.binarySearch(frames, time, 2);
			float prevFrameValue = frames[frameIndex - 1];
			float frameTime = frames[frameIndex];
			// frameIndex is the time slot of the key after time, frameIndex - 2 the one before;
			// keys at 1 and 2 with time 1.25 give 1 - (-0.75 / -1) = 0.25.
			float percent = 1 - (time - frameTime) / (frames[frameIndex + PREV_FRAME_TIME] - frameTime);
			percent = GetCurvePercent((frameIndex >> 1) - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

			// Wrapping the key-to-key delta makes 350 to 10 degrees turn +20 rather than -340.
			float amount2 = frames[frameIndex + FRAME_VALUE] - prevFrameValue;
			while (amount2 > 180) amount2 -= 360;
			while (amount2 < -180) amount2 += 360;
			amount2 = bone.data.rotation + (prevFrameValue + amount2 * percent) - bone.rotation;
			while (amount2 > 180) amount2 -= 360;
			while (amount2 < -180) amount2 += 360;
			bone.rotation += amount2 * alpha;
		}
	}
}
