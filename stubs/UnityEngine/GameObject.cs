// Stand-in for Unity's GameObject. No scene file supplies the components here, so GetComponent adds the
// component that is asked for when the object has none, filled as the scene build fills one.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class GameObject : Object {
		static int made;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)Add(typeof(Transform), false);
			// Each object gets a place of its own, so a tap reaches one object.
			transform.position = new Vector3(++made, 0, 0);
			Engine.objects.Add(this);
		}

		public Transform transform { get; }

		public bool activeSelf {
			get { return active; }
		}

		internal bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			active = value;
		}

		public T AddComponent<T>() where T : Component {
			return (T)Add(typeof(T), false);
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return (T)Add(typeof(T), true);
		}

		public T[] GetComponents<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (Component component in components) {
				if (component is T t) {
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		internal Component Add(Type type, bool fill) {
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (fill) {
				Engine.Fill(component);
			}
			Engine.Awaken(component);
			return component;
		}
	}
}
