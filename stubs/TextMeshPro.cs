// Stand-in for TextMesh Pro: a label that keeps its text.
using UnityEngine;

namespace TMPro {
	public class TextMeshProUGUI : MonoBehaviour {
		public string text { get; set; }
	}
}
