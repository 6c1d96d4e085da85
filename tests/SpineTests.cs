/*
 * Applies Spine rotate and scale timelines to a one-bone skeleton. Values between keys are
 * interpolated linearly, and times past the last key hold that key. The result is relative to the
 * bone's setup pose, and alpha blends from the bone's current value. NewBone builds the skeleton
 * from setup data, and Rotate packs (time, angle) pairs into frames.
 */
using Spine;
using Xunit;

namespace Tests {
	public class SpineTimelineTests {
		static Bone NewBone (out Skeleton skeleton, float rotation = 0, float scale = 1) {
			var bone = new Bone(new BoneData { rotation = rotation, scaleX = scale, scaleY = scale });
			skeleton = new Skeleton();
			skeleton.bones.Add(bone);
			return bone;
		}

		static RotateTimeline Rotate (params float[] keys) {
			// Keys are read in (time, angle) pairs, so integer division drops any odd trailing
			// value.
			var timeline = new RotateTimeline(keys.Length / 2);
			for (int i = 0; i < keys.Length / 2; i++) timeline.SetFrame(i, keys[2 * i], keys[2 * i + 1]);
			return timeline;
		}

		[Fact]
		public void RotationInterpolatesBetweenKeysAndHoldsTheLast () {
			var timeline = Rotate(0, 0, 1, 90, 2, 0);
			var bone = NewBone(out var skeleton, rotation: 10);
			timeline.Apply(skeleton, 0, 1.5f, null, 1);
			Assert.Equal(55f, bone.rotation, 3); // setup 10 + half way from 90 to 0
			// At 0.25 s the angle is a quarter of 90, which is 22.5, plus setup 10 gives 32.5.
			timeline.Apply(skeleton, 0, 0.25f, null, 1);
			Assert.Equal(32.5f, bone.rotation, 3);
			timeline.Apply(skeleton, 0, 5, null, 1);
			Assert.Equal(10f, bone.rotation, 3); // last key 0, relative to setup 10
		}

		[Fact]
		public void RotationCrossesZeroTheShortWay () {
			var timeline = Rotate(0, 350, 1, 10);
			var bone = NewBone(out var skeleton);
			// The 20-degree short span between keys gives 15 at 0.75 s, so 365 wraps to 5.
			timeline.Apply(skeleton, 0, 0.75f, null, 1);
			Assert.Equal(5f, bone.rotation, 3); // 350 + 15, not 350 - 255
		}

		[Fact]
		public void ScaleInterpolatesAndMultipliesTheSetupScale () {
			var timeline = new ScaleTimeline(2);
			timeline.SetFrame(0, 0, 1, 1);
			timeline.SetFrame(1, 2, 2, 3);
			var bone = NewBone(out var skeleton, scale: 2);
			// At half time, x goes 1→2 to give 1.5 and y goes 1→3 to give 2. Times setup 2, that
			// is 3 and 4.
			timeline.Apply(skeleton, 0, 1, null, 1);
			Assert.Equal(3f, bone.scaleX, 3);
			Assert.Equal(4f, bone.scaleY, 3);
			// Past the end, the last key (2, 3) times setup 2 gives 4 and 6.
			timeline.Apply(skeleton, 0, 9, null, 1);
			Assert.Equal(4f, bone.scaleX, 3);
			Assert.Equal(6f, bone.scaleY, 3);
		}

		[Fact]
		public void AlphaMovesHalfWay () {
			var bone = NewBone(out var skeleton);
			var rotate = Rotate(0, 0, 1, 90);
			rotate.Apply(skeleton, 0, 0.5f, null, 0.5f);
			Assert.Equal(22.5f, bone.rotation, 3); // half way to 45
			// Blending starts from the current 22.5, not setup: 22.5 + 0.5 × (90 − 22.5) = 56.25.
			rotate.Apply(skeleton, 0, 5, null, 0.5f);
			Assert.Equal(56.25f, bone.rotation, 3); // half way to 90
			var scale = new ScaleTimeline(2);
			scale.SetFrame(0, 0, 1, 1);
			scale.SetFrame(1, 1, 3, 5);
			scale.Apply(skeleton, 0, 0.5f, null, 0.5f);
			Assert.Equal(1.5f, bone.scaleX, 3); // half way to 2
			Assert.Equal(2f, bone.scaleY, 3); // half way to 3
			// Blending starts from the current 1.5 and 2 toward the last key's 3 and 5.
			scale.Apply(skeleton, 0, 5, null, 0.5f);
			Assert.Equal(2.25f, bone.scaleX, 3); // half way to 3
			Assert.Equal(3.5f, bone.scaleY, 3); // half way to 5
		}
	}
}
