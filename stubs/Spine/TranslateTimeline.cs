// Stand-in for the Spine runtime's TranslateTimeline (only what src/Spine calls).
using System.Collections.Generic;
namespace Spine {
	/// <summary>
	/// Keys are stored flat as (time, x, y) triplets. Keyed values are added to the bone's setup
	/// position.
	/// </summary>
	public class TranslateTimeline : CurveTimeline {
		protected const int PREV_FRAME_TIME = -3;
		protected const int FRAME_X = 1;
		protected const int FRAME_Y = 2;

		internal int boneIndex;
		internal float[] frames; // time, x, y, ...

		public TranslateTimeline (int frameCount)
			: base(frameCount) {
			frames = new float[frameCount * 3];
		}

		public int BoneIndex {
			set { boneIndex = value; }
			get { return boneIndex; }
		}

		/** Sets the time and value of the specified keyframe. */
		public void SetFrame (int frameIndex, float time, float x, float y) {
			frameIndex *= 3;
			frames[frameIndex] = time;
			frames[frameIndex + 1] = x;
			frames[frameIndex + 2] = y;
		}

		override public void Apply (Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha) {
			float[] frames = this.frames;
			if (time < frames[0]) return; // Time is before first frame.

			Bone bone = skeleton.bones[boneIndex];
			float x, y;
			if (time >= frames[frames.Length - 3]) { // Time is after last frame.
				x = frames[frames.Length - 2];
				y = frames[frames.Length - 1];
			} else {
				int i = Animation.binarySearch(frames, time, 3);
				float frameTime = frames[i];
				float percent = 1 - (time - frameTime) / (frames[i + PREV_FRAME_TIME] - frameTime);
				percent = GetCurvePercent(i / 3 - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));
				x = frames[i - 2] + (frames[i + FRAME_X] - frames[i - 2]) * percent;
				y = frames[i - 1] + (frames[i + FRAME_Y] - frames[i - 1]) * percent;
			}
			bone.x += (bone.data.x + x - bone.x) * alpha;
			bone.y += (bone.data.y + y - bone.y) * alpha;
		}
	}
}
