// Plain stand-in for the Unity engine (UnityEngine and UnityEngine.UI), not Unity itself: only the members
// that Click, GameManager and the example call. Nothing is drawn and no sound is played.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
	}

	public enum FontStyle { Normal }

	public static class Time {
		// The player loop's fixed step.
		public static float deltaTime { get { return 0.02f; } }
	}

	public class GameObject {
		static readonly List<GameObject> all = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		readonly List<GameObject> children = new List<GameObject>();
		readonly GameObject parent;
		public string name;

		public GameObject(string name, GameObject parent = null) {
			this.name = name;
			this.parent = parent;
			if (parent != null) parent.children.Add(this);
			all.Add(this);
		}

		string path { get { return (parent == null ? "" : parent.path) + "/" + name; } }

		// A path from the root, such as "/Tutorial/InsuranceWindow/Canvas1"; the newest object wins.
		public static GameObject Find(string path) {
			return all.LastOrDefault(o => o.path == path);
		}

		// A UI object gets its RectTransform before anything asks for its transform.
		public Transform transform { get { return GetComponent<Transform>() ?? AddComponent<Transform>(); } }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		// This object and all below it.
		public T[] GetComponentsInChildren<T>() where T : Component {
			return components.OfType<T>().Concat(children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		// Calls the method of that name, public or not, on each script of this object, as the engine does.
		public void SendMessage(string methodName) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) {
				MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) method.Invoke(script, null);
			}
		}
	}

	public class Component {
		public GameObject gameObject;
		public string name { get { return gameObject.name; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Transform : Component {
		public Vector2 position;
	}

	public class RectTransform : Transform {
		public Vector2 offsetMin, offsetMax;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Canvas : Behaviour { }

	// There is no sound device: a play is only counted.
	public class AudioSource : Behaviour {
		public int plays;
		public void Play() { plays++; }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color;
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class Image : Behaviour {
		public Color color;
	}

	public class Slider : Behaviour {
		public float value;
		public RectTransform fillRect;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Shadow : Behaviour {
		public Color effectColor;
		public Vector2 effectDistance;
	}
}
