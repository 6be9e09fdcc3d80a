// Stand-in for the Unity engine's player loop; Engine is the stand-in's own name, not Unity's. It builds a
// scene from its root classes in place of a scene file, and runs frames of 1/60 s: Start, Update, the
// coroutines that are due, then a pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Engine {
		internal const float frameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Component> roots = new List<Component>();
		static readonly List<MonoBehaviour> waking = new List<MonoBehaviour>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static IDictionary<string, int> counts = new Dictionary<string, int>();
		static bool building;
		static Vector3? tap;

		internal static long frame;
		internal static bool mouseDown;
		internal static Vector3 mousePosition;
		internal static string pendingScene;

		internal static double now {
			get { return frame / 60.0; }
		}

		/// <summary>The objects of the scene now loaded.</summary>
		public static IReadOnlyList<GameObject> Objects {
			get { return objects; }
		}

		/// <summary>
		/// Makes the scene from its root classes, in that order, fills what Unity would serialize on them
		/// (counts gives a list field another length than 16, by field name), then calls Awake on all.
		/// </summary>
		public static Component[] Build(IDictionary<string, int> counts, params Type[] types) {
			Engine.counts = counts ?? new Dictionary<string, int>();
			building = true;
			Component[] built = new Component[types.Length];
			for (int i = 0; i < types.Length; i++) {
				built[i] = new GameObject(types[i].Name).Add(types[i], false);
			}
			roots.AddRange(built);
			foreach (Component root in built) {
				Fill(root);
			}
			building = false;
			foreach (MonoBehaviour behaviour in waking.ToArray()) {
				Send(behaviour, "Awake");
			}
			waking.Clear();
			return built;
		}

		/// <summary>Runs frames of 1/60 s for that many seconds.</summary>
		public static void Advance(float seconds) {
			long frames = (long)Math.Round(seconds / frameTime);
			for (long i = 0; i < frames; i++) {
				Frame();
			}
		}

		/// <summary>Puts the mouse button down at that object's position for the next frame.</summary>
		public static void Tap(GameObject obj) {
			tap = obj.transform.position;
		}

		static void Frame() {
			frame++;
			mouseDown = tap.HasValue;
			if (tap.HasValue) {
				mousePosition = tap.Value;
				tap = null;
			}
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject obj in objects.ToArray()) {
				foreach (Component component in obj.components) {
					if (component is MonoBehaviour behaviour) {
						behaviours.Add(behaviour);
					}
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (!behaviour.started && behaviour.isActiveAndEnabled) {
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.started && behaviour.isActiveAndEnabled) {
					Send(behaviour, "Update");
				}
			}
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (!coroutine.done && coroutine.due) {
					coroutine.Step();
				}
			}
			coroutines.RemoveAll(coroutine => coroutine.done);
			mouseDown = false;
			if (pendingScene != null) {
				Load();
			}
		}

		static void Load() {
			string scene_name = pendingScene;
			pendingScene = null;
			foreach (GameObject obj in objects) {
				obj.destroyed = true;
				foreach (Component component in obj.components) {
					component.destroyed = true;
				}
			}
			objects.Clear();
			coroutines.Clear();
			roots.Clear();
			SceneManager.Loaded(scene_name);
		}

		/// <summary>The first enabled collider of type T on an active object at that point.</summary>
		internal static T At<T>(Vector3 point, Func<T, bool> enabled) where T : Component {
			foreach (GameObject obj in objects) {
				Vector3 pos = obj.transform.position;
				if (obj.activeInHierarchy && pos.x == point.x && pos.y == point.y) {
					foreach (Component component in obj.components) {
						if (component is T found && enabled(found)) {
							return found;
						}
					}
				}
			}
			return null;
		}

		/// <summary>Awake now, or at the end of the build that is making the component.</summary>
		internal static void Awaken(Component component) {
			if (component is MonoBehaviour behaviour) {
				if (building) {
					waking.Add(behaviour);
				} else {
					Send(behaviour, "Awake");
				}
			}
		}

		/// <summary>Calls an engine message found on the class or its bases, private ones too; an IEnumerator runs as a coroutine.</summary>
		static void Send(MonoBehaviour behaviour, string message) {
			Type type = behaviour.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo method)) {
				for (Type t = type; t != null && method == null; t = t.BaseType) {
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				messages[(type, message)] = method;
			}
			if (method != null && method.Invoke(behaviour, null) is IEnumerator routine) {
				behaviour.StartCoroutine(routine);
			}
		}

		/// <summary>
		/// In place of a scene file: each field Unity serializes that is null or an empty list gets a new
		/// object named after the field (carrying the component the field names, filled the same way), or
		/// the build's root of that class; lists get 16 entries; [Serializable] classes a filled instance;
		/// strings "".
		/// </summary>
		internal static void Fill(object target) {
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!field.IsPublic && !field.IsDefined(typeof(SerializeField))) {
						continue;
					}
					Type type = field.FieldType;
					object value = field.GetValue(target);
					Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
					if (type == typeof(string)) {
						if (value == null) {
							field.SetValue(target, "");
						}
					} else if (typeof(Object).IsAssignableFrom(type)) {
						if ((Object)value == null) {
							field.SetValue(target, Make(type, field.Name));
						}
					} else if (element != null && typeof(Object).IsAssignableFrom(element)) {
						if (value == null || ((IList)value).Count == 0) {
							field.SetValue(target, MakeList(type, element, field.Name));
						}
					} else if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false)) {
						if (value == null) {
							value = Activator.CreateInstance(type);
							field.SetValue(target, value);
						}
						Fill(value);
					}
				}
			}
		}

		static Object Make(Type type, string name) {
			foreach (Component root in roots) {
				if (root.GetType() == type) {
					return root;
				}
			}
			GameObject obj = new GameObject(name);
			return type == typeof(GameObject) ? obj : obj.Add(type, true);
		}

		static IList MakeList(Type type, Type element, string name) {
			int count;
			if (!counts.TryGetValue(name, out count)) {
				count = 16;
			}
			IList list = type.IsArray ? Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < count; i++) {
				if (type.IsArray) {
					list[i] = Make(element, name + i);
				} else {
					list.Add(Make(element, name + i));
				}
			}
			return list;
		}
	}
}
