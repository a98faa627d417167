// Stand-in for the Unity engine's core (namespace UnityEngine): not Unity itself, only the members
// that the game's scripts call, with the engine rules they rest on. Engine.RunFrames, which runs
// frames, exists only in this stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// Destroys a GameObject after delay seconds of scaled time, at the end of that frame.
		public static void Destroy(Object obj, float delay = 0f)
		{
			// Only GameObjects are queued: a component passed here becomes a null target and
			// nothing is removed, whereas Unity's Destroy removes that component.
			Engine.destroys.Add((obj as GameObject, Time.now + delay));
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The copy gets only the name with (Clone), the tag, position and rotation, with no
			// components or children; Unity's Instantiate copies the whole object with its
			// components and children.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = ((GameObject)original).tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		private readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// Deactivating an object stops the coroutines of its behaviours and of its children's.
		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is called here, unlike Unity, which calls them when an
			// object is activated or deactivated.
			activeSelf = value;
			if(!value)
				Engine.StopCoroutines();
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// Calls the method of that name, private or public, on every MonoBehaviour of this object.
		public void SendMessage(string methodName, object value = null)
		{
			if(!Deliver(methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName)
		{
			bool received = false;
			for(Transform t = transform; t != null; t = t.parent)
				received |= t.gameObject.Deliver(methodName, null);
			if(!received)
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}

		private bool Deliver(string methodName, object value)
		{
			bool received = false;
			foreach(MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
				received |= behaviour.Call(methodName, value, out _);
			return received;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag simply finds nothing in this stub, unlike Unity, which throws.
			return Engine.scene.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		internal void Erase()
		{
			destroyed = true;
			foreach(Component component in components)
				component.destroyed = true;
			Engine.scene.Remove(this);
			foreach(Transform child in transform.children.ToArray())
				child.gameObject.Erase();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		/// This object's component first, then its parents'.
		public T GetComponentInParent<T>()
		{
			for(Transform t = transform; t != null; t = t.parent)
			{
				T component = t.gameObject.GetComponent<T>();
				if(component != null)
					return component;
			}
			return default(T);
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// Position is stored per object and does not follow the parent: moving a parent leaves its
		/// children where they are, while in Unity children move with it.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if(direction.magnitude > 0)
				rotation = Quaternion.LookRotation(direction);
		}

		/// Rotates about the object's own axes, by degrees.
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double wakeAt;
		internal bool stopped;

		/// Runs the routine to its next yield; a WaitForSeconds counts scaled time.
		internal void Resume()
		{
			try
			{
				if(!routine.MoveNext())
					stopped = true;
				else
					wakeAt = Time.now + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
			}
			catch(Exception e)
			{
				// As in Unity, a coroutine's exception is logged and ends that coroutine only.
				Debug.LogError(e);
				stopped = true;
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool started;

		/// Starts the IEnumerator method of that name, private or public, and runs it to its first yield.
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			if(!Call(methodName, value, out object routine) || !(routine is IEnumerator))
			{
				Debug.LogError("Coroutine " + methodName + " couldn't be started!");
				return null;
			}
			Coroutine coroutine = new Coroutine { owner = this, routine = (IEnumerator)routine };
			Engine.coroutines.Add(coroutine);
			coroutine.Resume();
			return coroutine;
		}

		public static void print(object message) { Debug.Log(message); }

		internal bool Call(string methodName, object value, out object result)
		{
			result = null;
			if(!methods.TryGetValue((GetType(), methodName), out MethodInfo method))
			{
				method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(GetType(), methodName)] = method;
			}
			if(method == null)
				return false;
			try
			{
				result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch(TargetInvocationException e)
			{
				// As in Unity, a script's exception is logged and the frame goes on.
				Debug.LogError(e.InnerException);
			}
			return true;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : this; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		/// Rotates z degrees about the z axis, then x about the x axis, then y about the y axis.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			double degrees = 180 / Math.PI;
			double pitch = Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z));
			return Euler((float)(pitch * degrees), (float)(Math.Atan2(forward.x, forward.z) * degrees), 0);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		/// Every frame is one fixed step, scaled by timeScale.
		public static float deltaTime { get { return Engine.step * timeScale; } }
		internal static double now;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
	}

	/// Scripts' messages and errors go to standard error, the player log.
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	/// Runs frames; exists only in this stand-in, where Unity's player loop would.
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts exactly 1/30 second, so deltaTime is this times timeScale, while
		/// Unity's frame times vary.
		/// </summary>
		public const float step = 1f / 30;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(GameObject target, double due)> destroys = new List<(GameObject, double)>();
		private const double slack = 1e-6;

		/// Each frame: Start for behaviours newly active and enabled, Update for all active and
		/// enabled ones, agents' moves, due coroutines, then due destroys.
		public static void RunFrames(int count)
		{
			for(int frame = 0; frame < count; frame++)
			{
				Time.now += Time.deltaTime;
				foreach(MonoBehaviour behaviour in Live<MonoBehaviour>())
				{
					if(!behaviour.started && behaviour.isActiveAndEnabled)
					{
						behaviour.started = true;
						// Start is the only setup call here: Awake and OnEnable, which Unity calls
						// before Start, never run.
						behaviour.Call("Start", null, out _);
					}
				}
				foreach(MonoBehaviour behaviour in Live<MonoBehaviour>())
				{
					if(behaviour.started && behaviour.isActiveAndEnabled)
						behaviour.Call("Update", null, out _);
				}
				foreach(UnityEngine.AI.NavMeshAgent agent in Live<UnityEngine.AI.NavMeshAgent>())
					agent.Move();
				foreach(Coroutine coroutine in coroutines.ToArray())
				{
					if(!coroutine.stopped && Time.now + slack >= coroutine.wakeAt)
						coroutine.Resume();
				}
				coroutines.RemoveAll(c => c.stopped);
				foreach(var destroy in destroys.ToArray())
				{
					if(Time.now + slack >= destroy.due)
					{
						destroys.Remove(destroy);
						destroy.target?.Erase();
						StopCoroutines();
					}
				}
			}
		}

		private static T[] Live<T>() where T : Behaviour
		{
			return scene.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).Where(b => b.enabled).ToArray();
		}

		internal static void StopCoroutines()
		{
			foreach(Coroutine coroutine in coroutines)
			{
				if(coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
					coroutine.stopped = true;
			}
		}

		internal static void Clear()
		{
			foreach(GameObject go in scene.ToArray())
				go.Erase();
			coroutines.Clear();
			destroys.Clear();
		}
	}
}
