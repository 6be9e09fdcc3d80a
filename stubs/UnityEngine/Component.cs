// Stand-in for Unity's Component, Behaviour and MonoBehaviour.
using System.Collections;

namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;

		/// <summary>
		/// This is internal here, but public in Unity.
		/// </summary>
		internal bool isActiveAndEnabled {
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine(routine);
			Engine.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}
	}
}
