// Stand-in for the Spine runtime's Animation and Event (only what src/Spine calls).
namespace Spine {
	public class Animation {
		/// <summary>
		/// Returns the index of the first key whose time is later than target. Keys are step
		/// floats each and their times sit at 0, step, 2 * step...; if no key is later, returns
		/// values.Length.
		/// </summary>
		public static int binarySearch (float[] values, float target, int step) {
			int low = 0, high = values.Length / step;
			while (low < high) {
				int mid = (low + high) >> 1;
				if (values[mid * step] > target) high = mid;
				else low = mid + 1;
			}
			return low * step;
		}
	}

	/// <summary>An event a timeline fires. The game's timelines fire none.</summary>
	public class Event {
	}
}
