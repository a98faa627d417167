// Stand-in for Unity's components, UI, navigation and scene loading (namespaces UnityEngine,
// UnityEngine.UI, UnityEngine.AI, UnityEngine.SceneManagement): not Unity itself, only the members
// that the game's scripts call. Assets (clips, sprites, materials) are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Material : Object { }

	/// Plays nothing; remembers the last clip it was asked to play.
	public class AudioSource : Behaviour
	{
		public AudioClip lastPlayed;
		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
	}

	/// The current state is the one last played; tags of states are the scene's controller data.
	public class Animator : Behaviour
	{
		public Dictionary<string, string> controller = new Dictionary<string, string>();
		public string state = "idle";
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void Play(string stateName) { state = stateName; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(state, controller.TryGetValue(state, out string tag) ? tag : "");
		}
	}

	public struct AnimatorStateInfo
	{
		private readonly string name, tag;
		public AnimatorStateInfo(string name, string tag) { this.name = name; this.tag = tag; }
		public bool IsName(string stateName) { return name == stateName; }
		public bool IsTag(string stateTag) { return tag == stateTag; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}
	public class CapsuleCollider : Collider { }
	public class BoxCollider : Collider { }
	public class CharacterController : Collider { }

	/// Keeps the pushes it is given; nothing is simulated.
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 force;
		public void AddForce(Vector3 push) { force = force + push; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class LineRenderer : Renderer
	{
		public readonly Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Collision
	{
		public Collision(Collider collider) { this.collider = collider; }
		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class ControllerColliderHit
	{
		public ControllerColliderHit(Collider collider) { this.collider = collider; }
		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct Ray { }
	public struct RaycastHit { }
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.AI
{
	/// While enabled, moves straight toward its destination over the ground (its own height kept)
	/// until within stoppingDistance.
	public class NavMeshAgent : Behaviour
	{
		public float stoppingDistance;
		public float speed;
		private Vector3? destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		internal void Move()
		{
			if(destination == null)
				return;
			Vector3 target = new Vector3(destination.Value.x, transform.position.y, destination.Value.z);
			float distance = Vector3.Distance(transform.position, target);
			if(distance > stoppingDistance)
				transform.position = transform.position + (target - transform.position).normalized * Math.Min(speed * Time.deltaTime, distance);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// Clears the previous level's objects (statics stay) and sets Application.loadedLevel.
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.Clear();
			Application.loadedLevel = sceneBuildIndex;
		}
	}
}
