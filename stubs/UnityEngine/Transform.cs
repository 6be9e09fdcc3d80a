// Stand-in for Unity's Transform. The stand-in has one flat space: position and localPosition are the same.
// Find makes an empty child of that name where there is none, since no scene file supplies it.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal Transform parent;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Vector3 position {
			get { return localPosition; }
			set { localPosition = value; }
		}

		public Transform Find(string name) {
			foreach (Transform child in children) {
				if (child.name == name) {
					return child;
				}
			}
			Transform made = new GameObject(name).transform;
			made.parent = this;
			children.Add(made);
			return made;
		}
	}
}
