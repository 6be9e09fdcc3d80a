// Stand-in for Unity's coroutines: Coroutine and WaitForSeconds, stepped by the Engine's frames.
using System.Collections;

namespace UnityEngine {
	public sealed class Coroutine {
		readonly IEnumerator routine;
		object wait;
		long frame;
		double until;

		internal Coroutine(IEnumerator routine) {
			this.routine = routine;
		}

		internal bool done { get; private set; }

		/// <summary>null waits one frame, WaitForSeconds its time, a Coroutine until that one has ended.</summary>
		internal bool due {
			get {
				if (wait is WaitForSeconds) {
					return Engine.now >= until - 1e-6;
				}
				if (wait is Coroutine other) {
					return other.done;
				}
				return Engine.frame > frame;
			}
		}

		/// <summary>Runs the routine to its next yield.</summary>
		internal void Step() {
			if (!routine.MoveNext()) {
				done = true;
				return;
			}
			wait = routine.Current;
			frame = Engine.frame;
			if (wait is WaitForSeconds seconds) {
				until = Engine.now + seconds.seconds;
			}
		}
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
