// The example: does the engine's part for one level of the game. It loads the level, builds the
// level's objects (the scene: data only, the game's rules stay in src/), runs frames, and turns
// typed commands into button presses and collisions on the hero.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main creates one Game for the chosen level; the constructor clears and fills the scene, and each
/// Run applies one command, advances the engine and reports Status. Status, body and Build's wiring
/// read objects with the indexer, so they need Build to have added those names, and an unknown key
/// throws KeyNotFoundException.
/// </summary>
public class Game
{
	/// <summary>
	/// Filled only by Add; Run's lookups use TryGetValue and turn an unknown name into an error
	/// line instead of throwing.
	/// </summary>
	public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

	public static void Main(string[] args)
	{
		// Only a single whole number from 3 to 17 is accepted; anything else prints the usage line
		// and ends with exit code 1 without building a scene.
		if(args.Length != 1 || !int.TryParse(args[0], out int level) || level < 3 || level > 17)
		{
			Console.WriteLine("usage: dotnet run --project example -- LEVEL   (LEVEL 3 to 17)");
			Environment.ExitCode = 1;
			return;
		}
		Game game = new Game(level);
		Console.WriteLine(game.Status());
		string line;
		// One command per input line until end of input, where ReadLine returns null; an error
		// result is printed like any other and does not stop the loop.
		while((line = Console.ReadLine()) != null)
			Console.WriteLine(game.Run(line));
	}

	public Game(int level)
	{
		// LoadScene erases the previous level's objects and sets Application.loadedLevel, so it
		// has to come before Build, or the new objects would be erased too.
		SceneManager.LoadScene(level);
		Build(level);
		// One frame runs Start on every active, enabled behaviour, so herohealth's Start has reset
		// the kill count and form before the first Status.
		Engine.RunFrames(1);
	}

	/// The body in play: the normal one (hero) or the powered one.
	public GameObject body { get { return objects["hero"].activeSelf ? objects["hero"] : objects["powered"]; } }

	/// Runs one command, then one frame (wait: frames for that long); returns what it prints.
	public string Run(string line)
	{
		// RemoveEmptyEntries makes runs of spaces count as one; an empty or blank line leaves verb
		// empty and ends in the unknown-command error.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : "";
		string name = words.Length > 1 ? words[1] : null;
		string shown = "";
		// Every accepted command runs one frame, except wait, whose count replaces this: wait 2
		// gives 2 / (1/30) = 60 frames, and wait 0.01 gives 0.3, rounded to 0, so no frame runs. A
		// negative or unreadable time falls through to the unknown-command error.
		int frames = 1;
		// press sends a message named by the word to the body in play; with no receiver an error
		// is logged and the frame still runs.
		if(verb == "press" && name != null)
			body.SendMessage(name);
		else if(verb == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
			frames = (int)Math.Round(seconds / Engine.step);
		else if(verb == "show" && name != null)
		{
			// The null test uses Unity's equality, so an object still keyed here but destroyed,
			// such as an enemy two seconds after its death, is reported as missing.
			if(!objects.TryGetValue(name, out GameObject go) || go == null)
				return "error: no " + name + " in the scene";
			// The shown line describes the object before this command's frame, while the status
			// after it describes the state once the frame has run.
			shown = Show(go) + "\n";
		}
		else if(verb == "start" && name != null)
		{
			// The optional third word names the object whose collider is handed to the coroutine;
			// a named but unusable object is an error and no frame runs.
			Collider collider = words.Length > 2 ? Collider(words[2]) : null;
			if(words.Length > 2 && collider == null)
				return "error: no active " + words[2] + " with a collider in the scene";
			// The coroutine is started on the active body's HeroController and runs to its first
			// yield at once, before this command's frame.
			body.GetComponent<HeroController>().StartCoroutine(name, collider == null ? null : new ControllerColliderHit(collider));
		}
		else if((verb == "hit" || verb == "leave" || verb == "touch" || verb == "enter") && name != null)
		{
			// Each of these needs an active object with a collider; hit and leave wrap it in a
			// Collision, touch in a ControllerColliderHit, and enter passes the collider itself.
			Collider collider = Collider(name);
			if(collider == null)
				return "error: no active " + name + " with a collider in the scene";
			if(verb == "hit" || verb == "leave")
				body.SendMessage(verb == "hit" ? "OnCollisionEnter" : "OnCollisionExit", new Collision(collider));
			else if(verb == "touch")
				body.SendMessage("OnControllerColliderHit", new ControllerColliderHit(collider));
			else
				body.SendMessage("OnTriggerEnter", collider);
		}
		else
			return "error: unknown command: " + line;
		// Only commands that did not return an error reach this point, so an error never advances
		// time.
		Engine.RunFrames(frames);
		return shown + Status();
	}

	/// <summary>
	/// Null when the name is unknown, its object is destroyed, it or a parent is inactive, or it
	/// has no Collider; a disabled Collider is still returned.
	/// </summary>
	private Collider Collider(string name)
	{
		return objects.TryGetValue(name, out GameObject go) && go != null && go.activeInHierarchy ? go.GetComponent<Collider>() : null;
	}

	public string Status()
	{
		GameObject btns = objects["btns"];
		// Indexes of the btns children that are themselves active, in the order Add attached them:
		// right after Build this gives 5,7,8.
		IEnumerable<int> buttons = Enumerable.Range(0, btns.transform.childCount).Where(i => btns.transform.GetChild(i).gameObject.activeSelf);
		// success is checked first, so if both dialogs are active the status says success.
		string dialog = objects["success"].activeSelf ? "success" : objects["failed"].activeSelf ? "failed" : "none";
		return string.Format(CultureInfo.InvariantCulture,
			"level {0} | body {1} | form {2} | kills {3} | cash {4} | walls {5} | life {6:0.000} | anim {7} | buttons {8} | dialog {9} | time {10}",
			Application.loadedLevel, body.name, HeroController.convcount, HeroController.KilledEnemyCount, HeroController.TotalCash,
			HeroController.BrokenWall, objects["MainCamera"].GetComponent<herohealth>().lifecount, body.GetComponent<Animator>().state,
			string.Join(",", buttons), dialog, Time.timeScale);
	}

	private static string Show(GameObject go)
	{
		Animator animator = go.GetComponent<Animator>();
		// Skip(1) leaves out the Transform every GameObject gets first. Behaviours, Colliders and
		// Renderers are separate types here, so each is tested for its own enabled flag; any other
		// component shows only its type name.
		IEnumerable<string> components = go.GetComponents<Component>().Skip(1).Select(c => c.GetType().Name
			+ (c is Behaviour b ? (b.enabled ? " on" : " off") : c is Collider k ? (k.enabled ? " on" : " off") : c is Renderer r ? (r.enabled ? " on" : " off") : ""));
		return string.Format("{0} | active {1} | tag {2} | position {3} | forward {4} | anim {5} | {6}", go.name, go.activeSelf ? "yes" : "no",
			go.tag, go.transform.position, go.transform.forward, animator == null ? "-" : animator.state, string.Join(", ", components));
	}

	// The scene: the level's objects, their tags, components, fields and places.
	private GameObject Add(string name, string tag = "Untagged", GameObject parent = null, params Type[] components)
	{
		GameObject go = new GameObject(name) { tag = tag };
		if(parent != null)
			go.transform.parent = parent.transform;
		foreach(Type type in components)
			go.AddComponent(type);
		// TryAdd keeps the first object under a name; a later one stays in the scene but not here.
		// Both bodies add rightpunch, so objects["rightpunch"] is the hero's limb.
		objects.TryAdd(name, go);
		return go;
	}

	/// <summary>
	/// Switches the component off only when it is a Behaviour or a Collider; any other type is
	/// returned as it is, and a missing one gives null.
	/// </summary>
	private static T Off<T>(GameObject go) where T : Component
	{
		T component = go.GetComponent<T>();
		if(component is Behaviour b)
			b.enabled = false;
		if(component is Collider c)
			c.enabled = false;
		return component;
	}

	private void Build(int level)
	{
		// This empty object is handed to every enemy as its blood particle prefab.
		GameObject prefab = Add("bloodparticles");
		GameObject btns = Add("btns");
		for(int i = 0; i < 15; i++)
			Add("btn" + i, "Untagged", btns).SetActive(i == 5 || i == 7 || i == 8);
		GameObject camera = Add("MainCamera", "MainCamera", null, typeof(herohealth), typeof(GameDialogs));
		camera.GetComponent<herohealth>().lifecount = 1;
		GameDialogs dialogs = camera.GetComponent<GameDialogs>();
		dialogs.successdialog = Add("success");
		dialogs.faileddialog = Add("failed");
		GameObject hero = Body("hero"), powered = Body("powered");
		CameraController follow = Add("camera2", "maincamera2", null, typeof(CameraController)).GetComponent<CameraController>();
		follow.target2 = hero;
		follow.target3 = powered;
		// The laser holder starts switched off; eye1 and eye2 become its children 0 and 1, the two
		// beams TargetDefiner draws.
		GameObject eyes = Add("EyeLasers", "Untagged", null, typeof(TargetDefiner));
		Off<TargetDefiner>(eyes);
		Off<LineRenderer>(Add("eye1", "Untagged", eyes, typeof(LineRenderer)));
		Off<LineRenderer>(Add("eye2", "Untagged", eyes, typeof(LineRenderer)));
		foreach(string name in new[] { "joysticks", "cashbar", "pasuebtn", "bloodscreen", "arresteddialouge", "deathmessage", "spotlightred" })
			Add(name);
		Add("mainbar", "Untagged", null, typeof(Image));
		foreach(string name in new[] { "killstext", "cashtext", "bombtext" })
			Add(name, "Untagged", null, typeof(Text));
		// Thirty enemies on a circle of radius 8, 12 degrees apart from 12 to 360; they chase on
		// every level except 3, 5, 8 and 17.
		for(int i = 1; i <= 30; i++)
			Enemy("enemy" + i, "Enemy", 8, i * 12, !(level == 3 || level == 5 || level == 8 || level == 17), prefab);
		// Four police on radius 12 at 45, 135, 225 and 315 degrees, chasing except on levels 3, 7,
		// 10, 12 and 17.
		for(int i = 1; i <= 4; i++)
			Enemy("police" + i, "PoliceMan", 12, i * 90 - 45, !(level == 3 || level == 7 || level == 10 || level == 12 || level == 17), prefab);
		// benemy1 stands at 180 degrees on radius 6, that is (0, 0, -6), and chases on every
		// level.
		Enemy("benemy1", "BEnemy", 6, 180, true, prefab);
		Wall("wall1");
		Wall("wall2");
		// The door's body is kinematic and DoorRotate starts off, so the door does not swing until
		// DoorRotate is enabled.
		GameObject door = Add("door", "Door", null, typeof(BoxCollider), typeof(Rigidbody), typeof(DoorRotate));
		door.GetComponent<Rigidbody>().isKinematic = true;
		Off<DoorRotate>(door);
		Add("key", "Key", null, typeof(BoxCollider));
		// laser1 and laser2 are tagged Laser, diamond D, and L1 and L2 stay untagged.
		foreach(string name in new[] { "L1", "L2", "laser1", "laser2", "diamond" })
			Add(name, name.StartsWith("laser") ? "Laser" : name == "diamond" ? "D" : "Untagged", null, typeof(BoxCollider));
		for(int i = 1; i <= 3; i++)
			Add("cash" + i, "Cash", null, typeof(BoxCollider), typeof(AudioSource));
		Car("car", typeof(tyrerotate));
		Car("car1", typeof(tyrerotate1));
		Add("plane", "Untagged", null, typeof(AudioSource));
		foreach(GameObject go in new[] { hero, powered })
		{
			HeroController hc = go.GetComponent<HeroController>();
			// Each body holds the other as secondplayerdummy; both share every scene object below
			// but get their own material, sprites and clips.
			hc.secondplayerdummy = go == hero ? powered : hero;
			// Fields named after the scene objects they hold.
			foreach(string field in new[] { "btns", "joysticks", "cashbar", "pasuebtn", "bloodscreen", "mainbar", "arresteddialouge", "deathmessage", "spotlightred", "bloodparticles", "EyeLasers", "door", "L1", "L2", "plane" })
				typeof(HeroController).GetField(field).SetValue(hc, objects[field]);
			hc.KilledEnemies = objects["killstext"].GetComponent<Text>();
			hc.CashEarned = objects["cashtext"].GetComponent<Text>();
			hc.BombMessage = objects["bombtext"].GetComponent<Text>();
			hc.wreckedwall1 = objects["wall1"];
			hc.wreckedwall2 = objects["wall2"];
			hc.keycollect = objects["key"];
			hc.laserbeam = objects["laser1"];
			hc.laserbeam2 = objects["laser2"];
			hc.newmaterial = new Material { name = "newmaterial" };
			hc.mainBarPrison = new Sprite { name = "mainBarPrison" };
			hc.mainBarHulk = new Sprite { name = "mainBarHulk" };
			foreach(string clip in new[] { "punchsound", "hitsound", "cashcollection", "dooropensound", "wallbreaksound" })
				typeof(HeroController).GetField(clip).SetValue(hc, new AudioClip { name = clip });
		}
		foreach(string name in new[] { "cashbar", "bloodscreen", "arresteddialouge", "deathmessage", "spotlightred", "success", "failed", "L1", "L2" })
			objects[name].SetActive(false);
		// The key is present only on level 8.
		objects["key"].SetActive(level == 8);
		// With the powered body inactive, body returns the hero and FindWithTag("Player") finds
		// only the hero, since inactive objects are skipped.
		powered.SetActive(false);
	}

	private GameObject Body(string name)
	{
		GameObject body = Add(name, "Player", null, typeof(HeroController), typeof(Animator), typeof(AudioSource), typeof(CapsuleCollider), typeof(CharacterController));
		// These states carry the tag Action in the Animator's controller data, so state info for
		// any of them answers IsTag("Action").
		foreach(string state in new[] { "punch", "attack1", "attack2", "attack4", "Fly", "Key" })
			body.GetComponent<Animator>().controller[state] = "Action";
		HeroController hc = body.GetComponent<HeroController>();
		foreach(string limb in new[] { "rightpunch", "leftpunch", "rightkick", "leftkick" })
		{
			// Each limb is a child of the body with its collider switched off, stored in the
			// HeroController field of the same name.
			GameObject go = Add(limb, "Untagged", body, typeof(CapsuleCollider), typeof(AudioSource));
			Off<CapsuleCollider>(go);
			typeof(HeroController).GetField(limb).SetValue(hc, go);
		}
		Add("pointer", "Untagged", body, typeof(LineRenderer));
		hc.keyused = Add("keyused", "Untagged", body, typeof(CapsuleCollider));
		hc.keyused1 = Add("keyused1", "Untagged", body);
		hc.keyused.SetActive(false);
		hc.keyused1.SetActive(false);
		return body;
	}

	private void Enemy(string name, string tag, float radius, float degrees, bool chasing, GameObject prefab)
	{
		GameObject go = Add(name, tag, null, typeof(Animator), typeof(NavMeshAgent), typeof(EnemyController), typeof(fireControllerEnemy), typeof(CapsuleCollider));
		// 0 degrees points along +z and 90 along +x, on the ground plane: at 12 degrees on radius
		// 8 the enemy stands at about (1.7, 0, 7.8).
		double angle = degrees * Math.PI / 180;
		go.transform.position = new Vector3((float)(radius * Math.Sin(angle)), 0, (float)(radius * Math.Cos(angle)));
		NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
		agent.stoppingDistance = 1.5f;
		agent.speed = 3.5f;
		EnemyController controller = go.GetComponent<EnemyController>();
		controller.enemylifecount = 1;
		controller.bloodparticles = prefab;
		// A non-chasing enemy runs no EnemyController, so its agent never gets a destination and
		// it stays where it was placed.
		controller.enabled = chasing;
		Off<fireControllerEnemy>(go).shotsound = new AudioClip { name = "shotsound" };
		// parts is added before the sound object, which makes the sound child 1, the child
		// fireControllerEnemy plays its shots through.
		GameObject parts = Add(name + "parts", "Untagged", go);
		for(int i = 0; i < 3; i++)
			Add(name + "part" + i, "Untagged", parts, typeof(Renderer));
		Off<AudioSource>(Add(name + "sound", "Untagged", go, typeof(AudioSource)));
	}

	private void Wall(string name)
	{
		GameObject wall = Add(name, "Wall", null, typeof(BoxCollider));
		for(int i = 0; i < 5; i++)
			Add(name + "piece" + i, "Untagged", wall);
	}

	private void Car(string name, Type wheel)
	{
		// The car's mover starts off, and so does the wheel behaviour of each of its four wheels.
		GameObject car = Add(name, "Untagged", null, typeof(BoxCollider), typeof(CharterScript));
		Off<CharterScript>(car);
		for(int i = 0; i < 4; i++)
			Off<Behaviour>(Add(name + "wheel" + i, "Untagged", car, wheel));
	}
}
