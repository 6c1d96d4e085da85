// Stand-in for the Spine runtime's Skeleton, Bone and BoneData (only what src/Spine calls).
using System.Collections.Generic;
namespace Spine {
	/// <summary>The bones a timeline poses, found by index.</summary>
	public class Skeleton {
		public List<Bone> bones = new List<Bone>();
	}

	/// <summary>A bone's current pose. A new bone starts in its setup pose.</summary>
	public class Bone {
		public BoneData data;
		public float x, y, rotation, scaleX, scaleY;

		public Bone (BoneData data) {
			this.data = data;
			x = data.x;
			y = data.y;
			rotation = data.rotation;
			scaleX = data.scaleX;
			scaleY = data.scaleY;
		}
	}

	/// <summary>A bone's setup pose.</summary>
	public class BoneData {
		public float x, y, rotation, scaleX = 1, scaleY = 1;
	}
}
