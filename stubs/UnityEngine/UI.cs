// Stand-in for Unity's UnityEngine.UI: Image with its color, white at first.
namespace UnityEngine.UI {
	public class Image : MonoBehaviour {
		public Color color { get; set; } = Color.white;
	}
}
