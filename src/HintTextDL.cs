using UnityEngine;

namespace EscapeSystem {
	/// <summary>
	/// An empty component; it adds no behaviour of its own.
	/// </summary>
	public class HintTextDL : MonoBehaviour {
	}
}
