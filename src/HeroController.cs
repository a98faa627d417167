/*
 * Runs the player hero in a level-based brawler. Each frame, Update compares
 * Application.loadedLevel and the static KilledEnemyCount against per-level thresholds to reveal
 * keys or laser switches, or to start LevelComplete. It then scans objects tagged Enemy, BEnemy
 * and PoliceMan, drains herohealth.lifecount on the MainCamera while they play "attack" within
 * range, and marks the hero dead once life runs out. Button handlers play animations, face nearby
 * targets and toggle limb colliders, and OnCollisionEnter turns contacts made during an
 * Action-tagged animator state into damage. Much of the state is static and shared. Start resets
 * most of it, but not convcount or KilledEnemyCount. The form switches rearrange btns children by
 * index and then hand control to secondplayerdummy by deactivating this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class HeroController : MonoBehaviour

{
	public  GameObject player;
	
	/// <summary>
	/// Cached in Start. Every method below fetches the Animator again with GetComponent instead of
	/// using this field.
	/// </summary>
	private Animator animator;
	/// <summary>
	/// Refilled every Update from tag "Enemy". The attack handlers reuse this last snapshot instead
	/// of searching again.
	/// </summary>
	private GameObject[] enemies;
	/// <summary>
	/// Refilled every Update from tag "BEnemy" and reused by the attack handlers in the same way as
	/// enemies.
	/// </summary>
	private GameObject[] benemies;
	/// <summary>
	/// Public, but Update overwrites it each frame with the objects tagged "PoliceMan", so any
	/// Inspector assignment is replaced on the first frame.
	/// </summary>
	public  GameObject[] policemen;
   
	/// <summary>
	/// Limb objects. Each attack handler sets their CapsuleColliders so one limb's collider is on,
	/// and plays punchsound from that limb's AudioSource.
	/// </summary>
	public GameObject rightpunch;
	public GameObject leftpunch;
	public GameObject rightkick;
	public GameObject leftkick;
	/// <summary>
	/// Activated together with keyused1 when a Key is picked up. Key() then enables its
	/// CapsuleCollider as a trigger.
	/// </summary>
	public GameObject keyused;
	public GameObject keyused1;

	/// <summary>
	/// Static flag. The attack, fly and key handlers set it to true, and Start resets it to false.
	/// </summary>
	public static bool aniControl;
	/// <summary>
	/// Rewritten every Update with KilledEnemyCount.
	/// </summary>
	public UnityEngine.UI.Text KilledEnemies;
	public UnityEngine.UI.Text CashEarned;
	/// <summary>
	/// Hidden by textoffbomb three seconds after that coroutine starts.
	/// </summary>
	public UnityEngine.UI.Text BombMessage;
	/// <summary>
	/// Static kill counter that this class only reads, against per-level thresholds. Start does not
	/// reset it.
	/// </summary>
	public static int KilledEnemyCount;
	/// <summary>
	/// Static; Start sets it to 0 and each Cash pickup adds 100.
	/// </summary>
	public static int TotalCash;


	public AudioClip punchsound;
	public AudioClip hitsound;
	public AudioClip cashcollection;
	public AudioClip dooropensound;
	public AudioClip wallbreaksound;

	/// <summary>
	/// Parent of the action buttons. The handlers show and hide them by child index, 0 to 14, so
	/// reordering its children changes which button each handler affects.
	/// </summary>
	public GameObject btns;
	public GameObject pasuebtn;
	public GameObject joysticks;
    public GameObject cashbar;
	/// <summary>
	/// Shown when an Enemy or PoliceMan attacks in levels 13 to 17. bloodscreenoff hides it one
	/// second later.
	/// </summary>
	public GameObject bloodscreen;
	public GameObject helijoy1;
	public GameObject helijoy2;
	public GameObject helibtn;

	/// <summary>
	/// Spawned one unit above the hero or the struck enemy and destroyed after one second.
	/// </summary>
	public GameObject bloodparticles;
	public GameObject particlepositionpunch1;
	public GameObject particlepositionpunch2;
	public GameObject particlepositionkick1;
	public GameObject particlepositionkick2;
	public GameObject currentparticles;
	public GameObject currentparticles2;

	public GameObject raycube;
	public GameObject gunpick;
	public GameObject gunleft;
	public GameObject gundestination;
	public GameObject gunposition;
	public GameObject cashdestination;
	public static bool gunwalk;
	public static bool helionground;
	public GameObject deadgunman;

	public GameObject destinationpoint;
	public GameObject destinationpoint2;
	public GameObject destinationpoint3;
    public GameObject newhummer;
	public GameObject newperson;

	private Ray ray;
	public string carname;
	private Vector3 frontoffSets;
	private RaycastHit hit;

	public GameObject redcar;
	public GameObject greencar;
	public GameObject redracercar;
	public GameObject yellowcar;
	public GameObject hummercar;
	public GameObject whitecar;
	public List<GameObject> cars = new List<GameObject>();
	public GameObject ambulance;
	public GameObject policecar1;
	public GameObject keycollect;



	public GameObject vehicle;
	public GameObject carcamera;
	public GameObject carcontrols;
	public GameObject secondplayerdummy;

	public GameObject dummycarnew;
	public GameObject dummyredcar;
	public GameObject dummyredcarlvlcomplete;
	
	
	public static int carcount;
	public static int vehicletaken;
	public int gunmanlife;

	public static bool ispointing;
	/// <summary>
	/// True from B_Fire until Laseroff clears it one second later.
	/// </summary>
	public static bool iseyeslaser;
	public static bool isHoldWalk;
	public static bool isBomb;
	public static bool isBombmessage;
	public GameObject newhelicopterdummy;

	public static bool islevelcomplete;
	public GameObject[] gunenemy;
	public GameObject EyeLasers;
	public GameObject plane;
	/// <summary>
	/// Cycles 1, 2 and back to 0 in CamChange, which switches the camera mode between two messages.
	/// </summary>
	public static int camchangecount;
	/// <summary>
	/// Hits left on the level 3 Enemy before the level fails. It is static, so Start restores it to
	/// 3 for each scene.
	/// </summary>
	public static int lifeenemylevel4 = 3;
	/// <summary>
	/// Form selector read throughout: 0 after PersonConv, 1 after HulkConv. It changes attack
	/// reach, damage taken and dealt, wall tagging and which key or laser button appears. Start
	/// does not reset it.
	/// </summary>
	public static int convcount;
	public static bool isFlying;
	
	public bool isHulk;
	public bool isPrisoner;

	/// <summary>
	/// Applied, piece by piece, to child renderers of the level 3 Enemy as its hits accumulate.
	/// </summary>
	public Material newmaterial;
	/// <summary>
	/// Set by the first Action hit on an Enemy in level 3. While true, Update enables the police
	/// EnemyControllers, the door's DoorRotate and the red spotlight.
	/// </summary>
	public static bool isRoommateHit;
	public GameObject door;
	public GameObject spotlightred;
	/// <summary>
	/// Both activated by LevelFail just before the failure dialog.
	/// </summary>
	public GameObject arresteddialouge;
	public GameObject deathmessage;
	// Wall variables 
	public GameObject wreckedwall1;
	public GameObject wreckedwall2;
	/// <summary>
	/// Static count of Action hits on Wall-tagged objects. The second hit breaks a wall and resets
	/// the count to 0.
	/// </summary>
	public static int wallbreakcount;
	/// <summary>
	/// Total walls broken. In level 5, Update enables the enemies once this reaches 2 and
	/// isWallBreaked is set.
	/// </summary>
	public static int BrokenWall;
	public static bool isWallBreaked;
	//Lasers Beams Configurations
	public GameObject laserbeam;
	public GameObject laserbeam2;
	/// <summary>
	/// Activated when kill thresholds are met in levels 7, 10 and 12.
	/// </summary>
	public GameObject L1;
	public GameObject L2;
	public static bool isLaser;
	/// <summary>
	/// Set by the first lasersbeams call. In levels 7, 10 and 12 it makes Update enable each
	/// policeman's EnemyController.
	/// </summary>
	public static bool isLaseroff;
	public static bool isDiamondPick;
	/// <summary>
	/// Set when a Door trigger is opened in level 8. Update then enables every Enemy's
	/// EnemyController.
	/// </summary>
	public static bool isDoorOpened;
	/// <summary>
	/// Reset in Start. The blood-screen branches in Update run only while it is false.
	/// </summary>
	public static bool isBloodScreen;
	/// <summary>
	/// Recomputed from the kill count by PersonConv and Hulkon in levels 4 (10 kills) and 11 (25
	/// kills) to choose which key button to show.
	/// </summary>
	public static bool levl2keybtn;
	/// <summary>
	/// Level 17 flag set at 20 kills. Until then, Update leaves wreckedwall1's tag alone.
	/// </summary>
	public static bool isinnerEnemyKilled;

	// Ui Control
	public Sprite mainBarPrison;
	public Sprite mainBarHulk;
	public GameObject mainbar;

	// Use this for initialization
	void Start() {
		// Statics outlive a scene, so each flag a level depends on is cleared here.
		// KilledEnemyCount and convcount are left as they were.
		isinnerEnemyKilled = false;
		isBloodScreen = false;
		isDoorOpened = false;
		isLaseroff = false;
		isLaser = false;

		BrokenWall = 0;
		isWallBreaked = false;
		wallbreakcount = 0;
		isRoommateHit = false;
		lifeenemylevel4 = 3;
		isBombmessage = false;
		isHoldWalk = false;
		camchangecount = 0;
		iseyeslaser = false;
		ispointing = true;
		helionground = false;
		gunwalk = false;
        TotalCash = 0;
		carcount = 0;
		vehicletaken = 0;
		aniControl = false;
		animator = GetComponent<Animator>();
		islevelcomplete = false;
		isBomb = false;
		isFlying = false;
		isDiamondPick = false;
		
	}

	// Update is called once per frame
	void Update() 
	{
		// Logs the broken-wall count every frame.
		print ("Total Wall Broken ="+BrokenWall);

		// In levels 5 and 8 the two wrecked walls carry the "Wall" tag only in hulk form.
		// OnCollisionEnter's Wall branch therefore ignores them in person form. The tags are
		// reapplied every frame, so a form switch takes effect on the next Update.
		if(Application.loadedLevel==5 || Application.loadedLevel==8)
		{
			if(convcount==0)
			{
				wreckedwall1.tag = "Untagged";
				wreckedwall2.tag = "Untagged";
			}
		   if(convcount==1)
		   {
			 wreckedwall1.tag = "Wall";
		     wreckedwall2.tag = "Wall";
		   }
		}
		// Level 17 does the same for wreckedwall1 only, and only once isinnerEnemyKilled has been
		// set at 20 kills.
		if(Application.loadedLevel==17 && isinnerEnemyKilled)
		{
			if(convcount==0)
			{
				wreckedwall1.tag = "Untagged";
			}
		   if(convcount==1)
		   {
			 wreckedwall1.tag = "Wall";
		   }
		}
		// Kill thresholds that start LevelComplete: level 3 needs 3, 5 needs 15, 6 needs 25, 8
		// needs 10, 9 needs 25, 12 needs 20, 13 needs 10, 14 needs 5, 15 needs 15, 16 needs 20 and
		// 17 needs 30. The hero is set to idle first. A new LevelComplete instance is started on
		// every frame the count stays at or above the threshold.
		if(Application.loadedLevel==3)
		{
			if(KilledEnemyCount>=3)
			{
			
				transform.GetComponent<Animator>().SetBool("isReact", false);
			    transform.GetComponent<Animator>().SetBool("isidle", true);
				
				StartCoroutine("LevelComplete");
			
			}
			
		}
		// Levels 4 (10 kills) and 11 (25 kills) reveal keycollect instead of finishing the level.
		// The level is then completed through the Door trigger in OnTriggerEnter.
		if(Application.loadedLevel==4)
		{
			if(KilledEnemyCount>=10)
			{
			 if(keycollect!=null)	
			  keycollect.SetActive(true);
			}
		}
		if(Application.loadedLevel==5)
		{
			if (KilledEnemyCount>=15)
			{
				
				transform.GetComponent<Animator> ().SetBool ("isReact", false);
				transform.GetComponent<Animator> ().SetBool ("isidle", true);

				StartCoroutine ("LevelComplete");

			}
		
		}
		if(Application.loadedLevel == 6)
		{
			
			if (KilledEnemyCount>=25)
			{
				transform.GetComponent<Animator>().SetBool("isReact", false);
			    transform.GetComponent<Animator>().SetBool("isidle", true);
				
				StartCoroutine("LevelComplete");
				
				
				
			}
		}
		
		// Level 7 Lasers Checks

		if(Application.loadedLevel==7)
		{
			// Level 7 reveals L1 at 20 kills and L2 at 25, level 10 at 15 and 20, and level 12
			// reveals L1 at 10.
			if(KilledEnemyCount>=20)
			{
			 if(L1!=null)	
			  L1.SetActive(true);
			}
			if(KilledEnemyCount>=25)
			{
			 if(L2!=null)	
			  L2.SetActive(true);
			}
		}

		if(Application.loadedLevel == 8)
		{

			if (KilledEnemyCount>=10)
			{
				
				
				transform.GetComponent<Animator>().SetBool("isReact", false);
			    transform.GetComponent<Animator>().SetBool("isidle", true);
				
				StartCoroutine("LevelComplete");
				
			}
		}

		if(Application.loadedLevel==9)
		{
			
			if (KilledEnemyCount>=25)
			{
				
				transform.GetComponent<Animator>().SetBool("isReact", false);
			    transform.GetComponent<Animator>().SetBool("isidle", true);
				
				StartCoroutine("LevelComplete");
				
			}
		}
		// Level 10 and its beam controls
		if(Application.loadedLevel==10)
		{
			if(KilledEnemyCount>=15)
			{
			 if(L1!=null)	
			  L1.SetActive(true);
			}
			if(KilledEnemyCount>=20)
			{
			 if(L2!=null)	
			  L2.SetActive(true);
			}
		}
		if(Application.loadedLevel==11)
		{
			if(KilledEnemyCount>=25)
			{
			 if(keycollect!=null)	
			  keycollect.SetActive(true);
			}
		}
		if(Application.loadedLevel == 12)
		{
			
			if(KilledEnemyCount>=10)
			{
			
			
			  if(L1!=null)	
			  L1.SetActive(true);
			  
			}
			if (KilledEnemyCount>=20)
			{
				
				transform.GetComponent<Animator>().SetBool("isReact", false);
			    transform.GetComponent<Animator>().SetBool("isidle", true);
				
				StartCoroutine("LevelComplete");
				
			}
		}
		if(Application.loadedLevel==13)
		{
			if (KilledEnemyCount>=10)
			{
				transform.GetComponent<Animator>().SetBool("isReact", false);
			    transform.GetComponent<Animator>().SetBool("isidle", true);
				
				StartCoroutine("LevelComplete");
				
			}
		
		}
		if(Application.loadedLevel==14)
		{
			if (KilledEnemyCount>=5)
			{
				transform.GetComponent<Animator>().SetBool("isReact", false);
			    transform.GetComponent<Animator>().SetBool("isidle", true);
				
				StartCoroutine("LevelComplete");
				
				
			}
		
		}
		if (Application.loadedLevel==15)
		{
			if (KilledEnemyCount>=15)
			{
				transform.GetComponent<Animator>().SetBool("isReact", false);
			    transform.GetComponent<Animator>().SetBool("isidle", true);
				
				StartCoroutine("LevelComplete");
				
			}
		
		}
		if(Application.loadedLevel == 16)
		{
			
			if (KilledEnemyCount >= 20)
			{
				transform.GetComponent<Animator>().SetBool("isReact", false);
			    transform.GetComponent<Animator>().SetBool("isidle", true);
				
			   StartCoroutine("LevelComplete");
				
				
				
			}
		}
		if(Application.loadedLevel == 17)
		{
			// 20 kills unlock the inner wall through isinnerEnemyKilled, and 30 complete the
			// level.
			if(KilledEnemyCount>=20)
			{
			 if(!isinnerEnemyKilled)	
			  isinnerEnemyKilled = true;
			}
		   if (KilledEnemyCount>=30)
			{
				transform.GetComponent<Animator>().SetBool("isReact", false);
			    transform.GetComponent<Animator>().SetBool("isidle", true);
				
				StartCoroutine("LevelComplete");
				
			}
		}
	
		KilledEnemies.text = KilledEnemyCount.ToString();

		// Fresh tag searches each frame. These arrays also serve as the target lists for the
		// punch, kick and fly handlers.
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		benemies = GameObject.FindGameObjectsWithTag("BEnemy");
		policemen = GameObject.FindGameObjectsWithTag("PoliceMan");
		

		// An enemy hurts the hero only while it is within its own NavMeshAgent stoppingDistance
		// and its layer-0 animator state is named "attack".
		foreach(GameObject go in enemies)

		{
			if(Vector3.Distance(go.transform.position,transform.position) <= go.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance )
			{
				if(go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack") && go!=null )
					
				{
					print ("Print React");
				 	// Levels 13 to 17 flash the blood screen and keep the hero idle. Other levels
				 	// play the hero's React animation instead.
				 	if(Application.loadedLevel==13 && isBloodScreen==false)
					{
						transform.GetComponent<Animator>().SetBool("isReact", false);
						transform.GetComponent<Animator>().SetBool("isidle", true);
						
						
						bloodscreen.SetActive(true);
						StartCoroutine("bloodscreenoff");
					}
					else if(Application.loadedLevel==14 && isBloodScreen==false)
					{
					
						transform.GetComponent<Animator>().SetBool("isReact", false);
						transform.GetComponent<Animator>().SetBool("isidle", true);
						
						bloodscreen.SetActive(true);
						StartCoroutine("bloodscreenoff");
					}
					else if(Application.loadedLevel==15 && isBloodScreen==false)
					{
						transform.GetComponent<Animator>().SetBool("isReact", false);
						transform.GetComponent<Animator>().SetBool("isidle", true);
						
						bloodscreen.SetActive(true);
						StartCoroutine("bloodscreenoff");
					}
					else if(Application.loadedLevel==16 && isBloodScreen==false)
					{
						transform.GetComponent<Animator>().SetBool("isReact", false);
						transform.GetComponent<Animator>().SetBool("isidle", true);
						
						bloodscreen.SetActive(true);
						StartCoroutine("bloodscreenoff");
					}
					else if(Application.loadedLevel==17 && isBloodScreen==false)
					{
						transform.GetComponent<Animator>().SetBool("isReact", false);
						transform.GetComponent<Animator>().SetBool("isidle", true);
						
						bloodscreen.SetActive(true);
						StartCoroutine("bloodscreenoff");
					}
					else
					{
						transform.GetComponent<Animator>().SetBool("isReact", true);
						transform.GetComponent<Animator>().SetBool("isidle", false);
						
					}
					// Per-second drain on herohealth.lifecount, scaled by Time.deltaTime. Person
					// form drains 0.01; hulk form drains 0.005, or 0.0005 in levels 14 to 17. Each
					// attacker in range drains separately, so two attackers on a person-form hero
					// take 0.02 per second.
					if(convcount==0)
					{
						GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.01f*Time.deltaTime;
					}
					else if(convcount==1)
					{
						if(Application.loadedLevel==14 || Application.loadedLevel==15 || Application.loadedLevel==16 || Application.loadedLevel==17)
						{
							GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.0005f*Time.deltaTime;
						}
						else
						{
					   GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.005f*Time.deltaTime;
						}
					}

					// Enables the audio on the attacker's child 1. The handlers further down also
					// rely on fixed child indices, such as child 4 of the hero.
					go.transform.GetChild(1).GetComponent<AudioSource>().enabled = true;
					transform.GetComponent<Animator>().SetBool("isidle", false);
					go.GetComponent<Animator>().SetBool("isRunning", false);
				}
				
			}
			
			 // Checked for every enemy regardless of distance. The hero dies once lifecount is at
			 // or below zero, herohealth.lifeEnd is set and that enemy is in its "attack" state.
			 // The hero is retagged "playerdead", its colliders and the LineRenderer on child 4
			 // are turned off, and the attacker is forced back to idle.
			 if(GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount<=0)
			  {
				if(go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack") && herohealth.lifeEnd)
				{
					// Put A Death Code
					transform.tag = "playerdead";
					transform.GetComponent<Animator>().SetBool("isDead", true);
					transform.GetComponent<Animator>().SetBool("isReact", false);
					transform.GetComponent<Animator>().SetBool("isidle", false);
					transform.GetComponent<CapsuleCollider>().enabled = false;
					transform.GetComponent<CharacterController>().enabled = false;
					
					transform.GetChild(4).gameObject.GetComponent<LineRenderer>().enabled = false;
					go.GetComponent<Animator>().Play("idle");
		            go.GetComponent<Animator>().SetBool("isAttack1", false);
					go.GetComponent<Animator>().SetBool("isRunning", false);
					go.GetComponent<Animator>().SetBool("isWalking", false);
					
				}
			  }
			 
			// The enemy Codes Control
			if(Application.loadedLevel == 5 && BrokenWall>=2 && isWallBreaked == true)
			{
				// These conditions enable enemy AI: in level 5 after two walls break, in level 8
				// once the door opens, and in level 17 after a wall breaks, where
				// fireControllerEnemy is also enabled. Nothing here disables the AI again.
				go.GetComponent<EnemyController>().enabled = true;
			}
			if(Application.loadedLevel == 8)
			{
				if(isDoorOpened == true)
				{
				 go.GetComponent<EnemyController>().enabled = true;
				}
			}
			if(Application.loadedLevel == 17)
			{
				if(isWallBreaked == true)
				{
				 go.GetComponent<EnemyController>().enabled = true;
				 go.GetComponent<fireControllerEnemy>().enabled = true;
				}
			}
		
			
		
		}

		// Same attack and death handling as for enemies. Policemen also spawn blood particles at
		// the hero on every frame they attack, and the hero's components are reached with
		// GetComponentInParent.
		foreach(GameObject go in policemen)

		{
			if(Vector3.Distance(go.transform.position,transform.position) <= go.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance )
			{
				if(go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack") && go!=null )
					
				{
					if(Application.loadedLevel==13 && isBloodScreen==false)
					{
					transform.GetComponent<Animator>().SetBool("isReact", false);
					transform.GetComponent<Animator>().SetBool("isidle", true);
					
					
					bloodscreen.SetActive(true);
					StartCoroutine("bloodscreenoff");
					}
					else if(Application.loadedLevel==14 && isBloodScreen==false)
					{
					
					transform.GetComponent<Animator>().SetBool("isReact", false);
					transform.GetComponent<Animator>().SetBool("isidle", true);
					
					bloodscreen.SetActive(true);
					StartCoroutine("bloodscreenoff");
					}
					else if(Application.loadedLevel==15 && isBloodScreen==false)
					{
					transform.GetComponent<Animator>().SetBool("isReact", false);
					transform.GetComponent<Animator>().SetBool("isidle", true);
					
					bloodscreen.SetActive(true);
					StartCoroutine("bloodscreenoff");
					}
					else if(Application.loadedLevel==16 && isBloodScreen==false)
					{
					transform.GetComponent<Animator>().SetBool("isReact", false);
					transform.GetComponent<Animator>().SetBool("isidle", true);
					
					bloodscreen.SetActive(true);
					StartCoroutine("bloodscreenoff");
					}
					else if(Application.loadedLevel==17 && isBloodScreen==false)
					{
					transform.GetComponent<Animator>().SetBool("isReact", false);
					transform.GetComponent<Animator>().SetBool("isidle", true);
					
					bloodscreen.SetActive(true);
					StartCoroutine("bloodscreenoff");
					}
					else
					{
					transform.GetComponent<Animator>().SetBool("isReact", true);
					transform.GetComponent<Animator>().SetBool("isidle", false);
					}
					if(convcount==0)
					{
						GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.01f*Time.deltaTime;
					}
					else if(convcount==1)
					{
						if(Application.loadedLevel==14 || Application.loadedLevel==15 || Application.loadedLevel==16 || Application.loadedLevel==17)
						{
							GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.0005f*Time.deltaTime;
						}
						else
						{
					   GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.005f*Time.deltaTime;
						}
					}
					// Spawned once per frame while a policeman attacks, so at 60 fps about 60
					// short-lived particle objects exist at a time.
					GameObject particles = (GameObject)Instantiate(bloodparticles, new Vector3(transform.position.x, transform.position.y+1, transform.position.z), transform.rotation);
					Destroy (particles, 1.0f);

					go.transform.GetChild(1).GetComponent<AudioSource>().enabled = true;
					transform.GetComponentInParent<Animator>().SetBool("isidle", false);
					go.GetComponent<Animator>().SetBool("isRunning", false);
				}
				
			}
			
			 // As for enemies, death needs both lifecount at or below zero and herohealth.lifeEnd.
			 if(GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount<=0)
			  {
				if(go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack") && herohealth.lifeEnd)
				{
					// Put A Death Code
					transform.tag = "playerdead";
					transform.GetComponentInParent<Animator>().SetBool("isDead", true);
					transform.GetComponentInParent<Animator>().SetBool("isReact", false);
					transform.GetComponentInParent<Animator>().SetBool("isidle", false);
					transform.GetComponentInParent<CapsuleCollider>().enabled = false;
					transform.GetComponentInParent<CharacterController>().enabled = false;

					go.GetComponent<Animator>().Play("idle");
		            go.GetComponent<Animator>().SetBool("isAttack1", false);
					go.GetComponent<Animator>().SetBool("isRunning", false);
					go.GetComponent<Animator>().SetBool("isWalking", false);
				}
			  }
			 // The cops Control withc enemy
			if(Application.loadedLevel == 3 && isRoommateHit == true)
			{
				// Level 3: hitting the roommate sets isRoommateHit, which sends in the police,
				// opens the door and turns on the red spotlight.
				go.GetComponent<EnemyController>().enabled = true;
				door.GetComponent<DoorRotate>().enabled = true;
				spotlightred.SetActive(true);
			}
			// In the laser levels, policemen stay inactive until lasersbeams has switched the beam
			// off.
			if(Application.loadedLevel == 7 || Application.loadedLevel==10 || Application.loadedLevel==12)
			{
				if(isLaseroff == true)
				{
				 go.GetComponent<EnemyController>().enabled = true;
				}
			}
			if(Application.loadedLevel == 17 && isWallBreaked == true)
			{
				go.GetComponent<EnemyController>().enabled = true;
				go.GetComponent<fireControllerEnemy>().enabled = true;
			}
		
			
		
		}
		// Attack from a BEnemy: no blood screen and no level exceptions. The drain is a flat 0.005
		// per second in either form.
		foreach(GameObject go in benemies)
		{
			if(Vector3.Distance(go.transform.position,transform.position) <= go.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance )
			{
				if(go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack") && go!=null )
					
				{
					print ("Print React");
					
					transform.GetComponent<Animator>().SetBool("isReact", true);
					transform.GetComponent<Animator>().SetBool("isidle", false);
					
                    GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.005f*Time.deltaTime;
					
					go.transform.GetChild(1).GetComponent<AudioSource>().enabled = true;
					transform.GetComponent<Animator>().SetBool("isidle", false);
					go.GetComponent<Animator>().SetBool("isRunning", false);
				}
			}
			
			 // Death by a BEnemy likewise needs lifecount at or below zero and herohealth.lifeEnd.
			 if(GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount<=0)
			  {
				if(go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack") && herohealth.lifeEnd)
				{
					// Put A Death Code
					transform.tag = "playerdead";
					transform.GetComponent<Animator>().SetBool("isDead", true);
					transform.GetComponent<Animator>().SetBool("isReact", false);
					transform.GetComponent<Animator>().SetBool("isidle", false);
					transform.GetComponent<CapsuleCollider>().enabled = false;
					transform.GetComponent<CharacterController>().enabled = false;
					
					transform.GetChild(4).gameObject.GetComponent<LineRenderer>().enabled = false;
					go.GetComponent<Animator>().Play("idle");
		            go.GetComponent<Animator>().SetBool("isAttack1", false);
					go.GetComponent<Animator>().SetBool("isRunning", false);
					go.GetComponent<Animator>().SetBool("isWalking", false);
					
				}
			  }
		
		}
		
}

	

	/// <summary>
	/// Right punch. The hero turns toward any Enemy within 2 units (6 in hulk form), any BEnemy
	/// within 2, and any policeman within its stoppingDistance. Each match repeats LookAt, so the
	/// last match in array order decides the facing. The 0.15 y offset tilts the look slightly
	/// downward.
	/// </summary>
	void punchBtn()
	
	{
		aniControl = true;
		
		transform.GetComponent<Animator>().Play("punch");
		transform.GetComponent<Animator>().SetBool("isReact", false);

		foreach(GameObject go in enemies)
		{
			 if(convcount==0)
			  {
				if(Vector3.Distance(go.transform.position,transform.position) <= 2 && go!=null)
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			 }
			  if(convcount==1)
			  {
				 if(Vector3.Distance(go.transform.position,transform.position) <= 6 && go!=null )
					
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			  }
			
		}
			foreach(GameObject go in benemies)
		{
			
				if(Vector3.Distance(go.transform.position,transform.position) <= 2 && go!=null )
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
					print("My name");
					
				}
		}
		foreach(GameObject go in policemen)
		{
			 
				if(Vector3.Distance(go.transform.position,transform.position) <= go.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance && go!=null)
					
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			
		}
        // Only the right-punch collider is left on, so a contact during this animation comes from
        // that limb alone.
        rightpunch.GetComponent<CapsuleCollider>().enabled = true;
		leftpunch.GetComponent<CapsuleCollider>().enabled = false;
		rightkick.GetComponent<CapsuleCollider>().enabled = false;
		leftkick.GetComponent<CapsuleCollider>().enabled = false;
		rightpunch.GetComponent<AudioSource>().PlayOneShot(punchsound);

	}

	/// <summary>
	/// Left punch: plays "attack1" with the same targeting rules as punchBtn, then leaves only the
	/// left-punch collider on.
	/// </summary>
	void punchBtn2()
	
	{
		aniControl = true;
		transform.GetComponent<Animator>().Play("attack1");
		transform.GetComponent<Animator>().SetBool("isReact", false);
		foreach(GameObject go in enemies)
		{
			if(convcount==0)
			{
				if(Vector3.Distance(go.transform.position,transform.position) <= 2 && go!=null )
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			}
			if(convcount==1)
			  {
				 if(Vector3.Distance(go.transform.position,transform.position) <= 6 && go!=null)
					
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			  }
		}
		foreach(GameObject go in benemies)
		{
			
				if(Vector3.Distance(go.transform.position,transform.position) <= 2 && go!=null )
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
		}
		foreach(GameObject go in policemen)
		{
			
				if(Vector3.Distance(go.transform.position,transform.position) <= go.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance && go!=null )
					
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			
		}
        leftpunch.GetComponent<CapsuleCollider>().enabled = true;
		rightpunch.GetComponent<CapsuleCollider>().enabled = false;
		rightkick.GetComponent<CapsuleCollider>().enabled = false;
		leftpunch.GetComponent<AudioSource>().PlayOneShot(punchsound);
		leftkick.GetComponent<CapsuleCollider>().enabled = false;
	}

	/// <summary>
	/// Right kick. Enemies, BEnemies and police are aimed at as in punchBtn.
	/// </summary>
	void kickBtn()
	
    {
		aniControl = true;
		
		transform.GetComponent<Animator>().Play("attack2");
		transform.GetComponent<Animator>().SetBool("isReact", false);
		
		foreach(GameObject go in enemies)
		{
			if(convcount==0)
			{
				if(Vector3.Distance(go.transform.position,transform.position) <= 2 && go!=null )
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			}
			if(convcount==1)
			  {
				 if(Vector3.Distance(go.transform.position,transform.position) <= 6 && go!=null)
					
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			  }
		}
		foreach(GameObject go in benemies)
		{
			
				if(Vector3.Distance(go.transform.position,transform.position) <= 2 && go!=null )
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			
		}
		foreach(GameObject go in policemen)
		{
			
				if(Vector3.Distance(go.transform.position,transform.position) <= go.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance && go!=null)
					
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			
		}
		leftpunch.GetComponent<CapsuleCollider>().enabled = false;
		rightpunch.GetComponent<CapsuleCollider>().enabled = false;
		// Only the right-kick collider stays enabled for this attack.
		rightkick.GetComponent<CapsuleCollider>().enabled = true;
		rightkick.GetComponent<AudioSource>().PlayOneShot(punchsound);
		leftkick.GetComponent<CapsuleCollider>().enabled = false;
	}
	/// <summary>
	/// Left kick: plays "attack4" with the same targeting, then leaves only the left-kick collider
	/// on.
	/// </summary>
	void kickBtn2()
	
    {
		aniControl = true;
		
		transform.GetComponent<Animator>().Play("attack4");
		transform.GetComponent<Animator>().SetBool("isReact", false);
		
		foreach(GameObject go in enemies)
		{
			if(convcount==0)
			{
				if(Vector3.Distance(go.transform.position,transform.position) <= 2 && go!=null )
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			}
			if(convcount==1)
			  {
				 if(Vector3.Distance(go.transform.position,transform.position) <= 6 && go!=null)
					
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			  }
		}
		foreach(GameObject go in benemies)
		{
			
				if(Vector3.Distance(go.transform.position,transform.position) <= 2 && go!=null )
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			
		}
		foreach(GameObject go in policemen)
		{
			
				if(Vector3.Distance(go.transform.position,transform.position) <= go.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance && go!=null )
					
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			
		}
		leftpunch.GetComponent<CapsuleCollider>().enabled = false;
		rightpunch.GetComponent<CapsuleCollider>().enabled = false;
		rightkick.GetComponent<CapsuleCollider>().enabled = false;
		leftkick.GetComponent<CapsuleCollider>().enabled = true;
		leftkick.GetComponent<AudioSource>().PlayOneShot(punchsound);
	}

	/// <summary>
	/// Eye lasers: the hero idles while TargetDefiner and both beam LineRenderers under EyeLasers
	/// run for one second, until Laseroff turns them off.
	/// </summary>
	void B_Fire()
	{
		aniControl = true;
		iseyeslaser = true;

		transform.GetComponent<Animator>().Play("idle");
		EyeLasers.GetComponent<TargetDefiner>().enabled = true;
		EyeLasers.transform.GetChild(0).gameObject.GetComponent<LineRenderer>().enabled = true;
		EyeLasers.transform.GetChild(1).gameObject.GetComponent<LineRenderer>().enabled = true;
		
		StartCoroutine ("Laseroff");
	}

		  
		  
	/// <summary>
	/// Flying attack: plays "Fly", switches the camera with SetTar3 and targets like the punches.
	/// All four limb colliders are enabled together. viewchange restores the camera with
	/// f_herostart two seconds later.
	/// </summary>
	void Fly()
	{
		aniControl = true;


		transform.GetComponent<Animator>().Play("Fly");
		
		GameObject.FindWithTag ("maincamera2").SendMessageUpwards ("SetTar3");
		foreach(GameObject go in enemies)
		{
			if(convcount==0)
			{
				if(Vector3.Distance(go.transform.position,transform.position) <= 2 && go!=null)
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			}
			if(convcount==1)
			  {
				 if(Vector3.Distance(go.transform.position,transform.position) <= 6 && go!=null)
					
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			  }
		}
			foreach(GameObject go in benemies)
		{
			
				if(Vector3.Distance(go.transform.position,transform.position) <= 2 && go!=null )
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
		}
		foreach(GameObject go in policemen)
		{
			
				if(Vector3.Distance(go.transform.position,transform.position) <= go.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance && go!=null )
					
				{
					transform.LookAt(new Vector3(go.transform.position.x,go.transform.position.y-0.15f,go.transform.position.z));
				}
			
		}
        leftpunch.GetComponent<CapsuleCollider>().enabled = true;
		rightpunch.GetComponent<CapsuleCollider>().enabled = true;
		rightkick.GetComponent<CapsuleCollider>().enabled = true;
		leftkick.GetComponent<CapsuleCollider>().enabled = true;
		leftkick.GetComponent<AudioSource>().PlayOneShot(punchsound);
		 
		StartCoroutine("viewchange");

	}
	/// <summary>
	/// Lifts the hero 10 units, sets isFlying and tells the camera to follow with f_herofly. Of
	/// btns children 0 to 8, only child 6 stays visible, and the cash bar is shown.
	/// </summary>
	void Fly_Girl()
	{
		aniControl = true;
		isFlying = true;
		transform.GetComponent<Animator>().Play("Flying Mode");
		GameObject.FindWithTag ("maincamera2").SendMessageUpwards ("f_herofly");
		transform.position = new Vector3 (transform.position.x, transform.position.y + 10, transform.position.z);
		
		btns.transform.GetChild(0).gameObject.SetActive(false);
		btns.transform.GetChild(1).gameObject.SetActive(false);
		btns.transform.GetChild(2).gameObject.SetActive(false);
		btns.transform.GetChild(3).gameObject.SetActive(false);
		btns.transform.GetChild(4).gameObject.SetActive(false);
		btns.transform.GetChild(5).gameObject.SetActive(false);
		btns.transform.GetChild(6).gameObject.SetActive(true);
		btns.transform.GetChild(7).gameObject.SetActive(false);
		btns.transform.GetChild(8).gameObject.SetActive(false);
        cashbar.SetActive(true);
		
		
		
	}
	/// <summary>
	/// Each call advances the counter. Odd presses send f_herostart; every second press sends
	/// f_herofly and resets the counter. So presses 1, 2 and 3 send start, fly, start.
	/// </summary>
	void CamChange()
	{
		camchangecount++;
		
		if(camchangecount==1)
		{
		
	    GameObject.FindWithTag ("maincamera2").SendMessageUpwards ("f_herostart");
		}
		
		if(camchangecount==2)
		{
		camchangecount = 0;
	    GameObject.FindWithTag ("maincamera2").SendMessageUpwards ("f_herofly");
		}
	}
	
	/// <summary>
	/// convcount switches to hulk form at once. The UI swap and hand-off to secondplayerdummy wait
	/// 0.7 seconds in Hulkon, while the "Fly" animation plays.
	/// </summary>
	void HulkConv()
	{
		
		convcount = 1;
		transform.GetComponent<Animator>().Play("Fly");
		StartCoroutine("Hulkon");
		
	}
	
	/// <summary>
	/// Switches to person form. It restores the prison bar and joysticks and shows buttons 5, 7 and
	/// 8. Then it activates secondplayerdummy at this hero's position and rotation and deactivates
	/// this object. Deactivation stops this object's Update and its running coroutines.
	/// </summary>
	void PersonConv()
	{
		convcount = 0;
		
		GameObject.FindWithTag("maincamera2").SendMessageUpwards("SetTar2");
		mainbar.GetComponent<Image>().sprite = mainBarPrison;
		cashbar.SetActive(false);
	    joysticks.SetActive(true);
		 secondplayerdummy.SetActive(true);
		secondplayerdummy.transform.position = transform.position;
		secondplayerdummy.transform.rotation = transform.rotation;
		
		btns.transform.GetChild(5).gameObject.SetActive(true);
		btns.transform.GetChild(0).gameObject.SetActive(false);
		btns.transform.GetChild(1).gameObject.SetActive(false);
		btns.transform.GetChild(2).gameObject.SetActive(false);
		btns.transform.GetChild(3).gameObject.SetActive(false);
		btns.transform.GetChild(4).gameObject.SetActive(false);
		btns.transform.GetChild(6).gameObject.SetActive(false);
		btns.transform.GetChild(7).gameObject.SetActive(true);
		btns.transform.GetChild(8).gameObject.SetActive(true);

		// Key button for person form: child 9 replaces child 10 once the level's kill threshold is
		// met. Hulkon applies the reverse swap.
		if(Application.loadedLevel==4)
		{
		   levl2keybtn = KilledEnemyCount>=10;
		   if(levl2keybtn)
		   {
              btns.transform.GetChild(10).gameObject.SetActive(false);
		      btns.transform.GetChild(9).gameObject.SetActive(true);
		   }
		}

		if(Application.loadedLevel==11)
		{
		   levl2keybtn = KilledEnemyCount>=25;
		   if(levl2keybtn)
		   {
              btns.transform.GetChild(10).gameObject.SetActive(false);
		      btns.transform.GetChild(9).gameObject.SetActive(true);
		   }
		}
		transform.gameObject.SetActive ( false );
		
	}
	
	/// <summary>
	/// Key action: all four limb colliders are turned off, and keyused's CapsuleCollider becomes an
	/// enabled trigger. The door itself is opened in OnTriggerEnter.
	/// </summary>
	void Key ()
	{
		aniControl = true;
		transform.GetComponent<Animator>().Play("Key");
		transform.GetComponent<Animator>().SetBool("isReact", false);
		leftpunch.GetComponent<CapsuleCollider>().enabled = false;
		rightpunch.GetComponent<CapsuleCollider>().enabled = false;
		rightkick.GetComponent<CapsuleCollider>().enabled = false;
		leftkick.GetComponent<CapsuleCollider>().enabled = false;
		keyused.GetComponent<CapsuleCollider>().enabled = true;
		keyused.GetComponent<CapsuleCollider>().isTrigger = true;
	    
	}

	/// <summary>
	/// The first call sets isLaseroff and hides laserbeam. Later calls only replay "MachineOpen".
	/// </summary>
	void lasersbeams()
	{
		transform.GetComponent<Animator>().Play("MachineOpen");
		
		if(isLaseroff==false)
		{
		 isLaseroff = true;
		 laserbeam.SetActive(false);
		}
		
		
	}
	/// <summary>
	/// Hides the second beam without setting any flag, so police release does not depend on it.
	/// </summary>
	void lasersbeams2()
	{
		transform.GetComponent<Animator>().Play("MachineOpen");
		laserbeam2.SetActive(false);
		
	}
	
	
	
	/// <summary>
	/// A contact counts as a hit only while the hero's layer-0 state carries the tag "Action".
	/// Level 3 treats an Enemy differently from other levels.
	/// </summary>
	void OnCollisionEnter (Collision hit)
	{
		if(Application.loadedLevel==3)
		{
			print ("Life is "+lifeenemylevel4);
		  if(hit.collider.tag == "Enemy")
		  {

			 if(transform.GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))
			 {
			    print (isRoommateHit+" Roommate");
				isRoommateHit = true;
				// Trace from 3: the first hit leaves 2 and paints piece 0. The second leaves 1 and
				// paints pieces 0 and 1. The third leaves 0, repaints all three, plays "death" and
				// starts LevelFail. Three hits on this Enemy fail the level.
				lifeenemylevel4--;
				
				GameObject particles = (GameObject)Instantiate(bloodparticles, new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y+1, hit.collider.transform.position.z), hit.collider.transform.rotation);
				Destroy (particles, 1.0f);

				if(lifeenemylevel4<=2)
				{
					hit.collider.gameObject.GetComponent<Animator>().SetBool("isReact", true);
					hit.collider.gameObject.GetComponent<Animator>().SetBool("isidle", false);
					GetComponent<AudioSource>().PlayOneShot(hitsound);
					hit.collider.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Renderer>().material = newmaterial;
					StartCoroutine("backinidle",hit);
				}
				if(lifeenemylevel4<=1)
				{
					hit.collider.gameObject.GetComponent<Animator>().SetBool("isReact", true);
					hit.collider.gameObject.GetComponent<Animator>().SetBool("isidle", false);
					GetComponent<AudioSource>().PlayOneShot(hitsound);
					hit.collider.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Renderer>().material = newmaterial;
					StartCoroutine("backinidle",hit);
				}
				
				if(lifeenemylevel4<=0)
				{
					hit.collider.gameObject.GetComponent<CapsuleCollider>().enabled = false;

					hit.collider.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
					hit.collider.gameObject.GetComponent<Animator>().Play("death");
					GetComponent<AudioSource>().PlayOneShot(hitsound);
					hit.collider.transform.GetChild(0).GetChild(2).gameObject.GetComponent<Renderer>().material = newmaterial;
					StartCoroutine("LevelFail");
					
				}

			 }
			 
		  
			
		 }
		}
		else
		{
		// Other levels: each Action contact with an Enemy plays "hit" and removes 1 from its
		// enemylifecount. Particles come from that enemy's own bloodparticles prefab.
		if(hit.collider.tag == "Enemy")
		  {
		
			if(transform.GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))

			{
				hit.collider.gameObject.GetComponent<Animator>().Play("hit");
				GetComponent<AudioSource>().PlayOneShot(hitsound);
				hit.gameObject.GetComponent<EnemyController>().enemylifecount -= 1;
				GameObject particles = (GameObject)Instantiate(hit.gameObject.GetComponent<EnemyController>().bloodparticles, new Vector3(hit.transform.position.x, hit.transform.position.y+1, hit.transform.position.z), hit.transform.rotation);
				Destroy (particles, 1.0f);
			
			}
			
		}
		}
		if(hit.collider.tag == "PoliceMan")
		{
		if(hit.collider.tag == "PoliceMan")
		  {
		
			if(transform.GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))

			{
				hit.collider.gameObject.GetComponent<Animator>().Play("hit");
				GetComponent<AudioSource>().PlayOneShot(hitsound);
				// In levels 14 to 17, a person-form hit on a policeman removes 0.5 and a hulk-form
				// hit removes 1, so an enemylifecount of 3 takes six or three hits. Other levels
				// remove 1 per hit.
				if(Application.loadedLevel==14 || Application.loadedLevel==15 || Application.loadedLevel==16 || Application.loadedLevel==17)
				{
				   if(convcount==0)
				   {
					  hit.gameObject.GetComponent<EnemyController>().enemylifecount -=0.5f;
				   }
				  if(convcount==1) 
				   {
					  hit.gameObject.GetComponent<EnemyController>().enemylifecount -=1; 
				   }
				}
				else
				{
					hit.gameObject.GetComponent<EnemyController>().enemylifecount -=1; 
				}
				
				GameObject particles = (GameObject)Instantiate(hit.gameObject.GetComponent<EnemyController>().bloodparticles, new Vector3(hit.transform.position.x, hit.transform.position.y+1, hit.transform.position.z), hit.transform.rotation);
				Destroy (particles, 1.0f);
			
			}
			
		}
		}
		
		// Wall hits need the Action state. The counter is static and shared, not kept per wall, so
		// the second counted hit breaks whichever Wall it lands on.
		if(hit.collider.tag == "Wall")
		{
			if(transform.GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))

			{
			wallbreakcount++;
			if(wallbreakcount>=1)
			{
			   GetComponent<AudioSource>().PlayOneShot(wallbreaksound);
			}
			if(wallbreakcount>=2)
			{
				// On the breaking hit the count resets to 0, BrokenWall rises and isWallBreaked is
				// set. Update uses these to release enemies in levels 5 and 17.
				BrokenWall++;
				
				wallbreakcount = 0;
				isWallBreaked = true;
				GetComponent<AudioSource>().PlayOneShot(wallbreaksound);
				print ("Hammer is Hitting "+hit.collider.name);
				// Blast child BoxCollider Apply Gravity To Child and Box Collider
		   hit.collider.gameObject.AddComponent<Rigidbody>();
		   hit.collider.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 50);

		   // The wall must have at least five children. Each one gets a BoxCollider and a
		   // Rigidbody pushed along the hero's forward axis with force 50, so the pieces scatter.
		   hit.collider.transform.GetChild(0).gameObject.AddComponent<BoxCollider>();
		   hit.collider.transform.GetChild(0).gameObject.AddComponent<Rigidbody>();
		   hit.collider.transform.GetChild(0).gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 50);

		   hit.collider.transform.GetChild(1).gameObject.AddComponent<BoxCollider>();
		   hit.collider.transform.GetChild(1).gameObject.AddComponent<Rigidbody>();
		   hit.collider.transform.GetChild(1).gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 50);

		   hit.collider.transform.GetChild(2).gameObject.AddComponent<BoxCollider>();
		   hit.collider.transform.GetChild(2).gameObject.AddComponent<Rigidbody>();
		   hit.collider.transform.GetChild(2).gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 50);

		   hit.collider.transform.GetChild(3).gameObject.AddComponent<BoxCollider>();
		   hit.collider.transform.GetChild(3).gameObject.AddComponent<Rigidbody>();
		   hit.collider.transform.GetChild(3).gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 50);
		   
		    hit.collider.transform.GetChild(4).gameObject.AddComponent<BoxCollider>();
		   hit.collider.transform.GetChild(4).gameObject.AddComponent<Rigidbody>();
		   hit.collider.transform.GetChild(4).gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 50);
		   
		   // Disabling the wall's own BoxCollider removes the intact wall from collisions once its
		   // pieces are loose.
		   hit.collider.GetComponent<BoxCollider>().enabled = false;
			}
			}
			
		}


	}

	/// <summary>
	/// Separating from an Enemy or BEnemy turns off this object's own CapsuleCollider.
	/// </summary>
	void OnCollisionExit (Collision hit)
	{
		if(hit.collider.tag == "Enemy" || hit.collider.tag == "BEnemy")
		{
		  print ("Hit with "+hit.collider.name);
		 GetComponent<CapsuleCollider>().enabled = false;
		}
	}
	
	/// <summary>
	/// Handles CharacterController contacts for pickups and hazards, matched by tag, or by name for
	/// L1 and L2.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		
		if(hit.collider.tag == "Cash")
		{
			hit.collider.gameObject.GetComponent<AudioSource>().PlayOneShot(cashcollection);
			Destroy(hit.collider.gameObject);
			// Each Cash object is destroyed on contact and adds 100.
			TotalCash += 100;
		}

		if(hit.collider.tag == "Key")
		{
			
			
			Destroy(hit.collider.gameObject);
			print ("Key ="+levl2keybtn);
			// Shows the key button for the current form: child 9 in person form, child 10 in hulk
			// form. PersonConv and Hulkon make the same choice from the kill count.
			if(convcount==0)
			{
               btns.transform.GetChild(9).gameObject.SetActive(true);
			}
			if(convcount==1)
			{
			  btns.transform.GetChild(10).gameObject.SetActive(true);
			}
			keyused.SetActive(true);
			keyused1.SetActive(true);
			GetComponent<AudioSource>().PlayOneShot(cashcollection);
			
			  
		}

		// L1 shows laser button 11 in person form or 12 in hulk form. L2 then replaces them with
		// 13 or 14.
		if(hit.collider.name == "L1")
		{
			
			Destroy(hit.collider.gameObject);
			if(convcount==0)
			{
				btns.transform.GetChild(11).gameObject.SetActive(true);
				btns.transform.GetChild(12).gameObject.SetActive(false);
			}
			if(convcount==1)
			{
				btns.transform.GetChild(11).gameObject.SetActive(false);
				btns.transform.GetChild(12).gameObject.SetActive(true);
			}
		}
		
		if(hit.collider.name == "L2")
		{
			
			Destroy(hit.collider.gameObject);
			if(convcount==0)
			{
				btns.transform.GetChild(13).gameObject.SetActive(true);
				btns.transform.GetChild(11).gameObject.SetActive(false);
				btns.transform.GetChild(12).gameObject.SetActive(false);
				btns.transform.GetChild(14).gameObject.SetActive(false);
			}
			if(convcount==1)
			{
				btns.transform.GetChild(11).gameObject.SetActive(false);
				btns.transform.GetChild(12).gameObject.SetActive(false);
				btns.transform.GetChild(13).gameObject.SetActive(false);
			    btns.transform.GetChild(14).gameObject.SetActive(true);
			}
		}
		
		// Touching a Laser fails the level at once, without using herohealth.
		if(hit.collider.tag == "Laser")
		{
			transform.tag = "playerdead";
			isLaser = true;
			StartCoroutine("LevelFail");
		}
		// Picking up a "D" object sets isDiamondPick and completes the level.
		if(hit.collider.tag == "D")
		{
			Destroy(hit.collider.gameObject);
			isDiamondPick = true;
			StartCoroutine("LevelComplete");
		}
		
  }
    void OnTriggerEnter(Collider hit)
	{
		// In levels 4 and 11, entering a Door trigger during an Action state unlocks its
		// Rigidbody, enables DoorRotate, plays the door sound and completes the level.
		if(Application.loadedLevel == 4 ||Application.loadedLevel == 11)
		{
		if(hit.GetComponent<Collider>().tag=="Door")
		{
	       if(transform.GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))
		   {
		  
		    print ("Key is Opening "+hit.GetComponent<Collider>().name);
		    hit.GetComponent<Collider>().GetComponent<Rigidbody>().isKinematic = false;
		    hit.GetComponent<Collider>().GetComponent<DoorRotate>().enabled = true;
		    GetComponent<AudioSource>().PlayOneShot(dooropensound);
			
			StartCoroutine("LevelComplete");
		   }
		}
		
		
		
		
     	}
     	// Level 8 opens the door the same way but does not complete the level. It sets
     	// isDoorOpened, which makes Update enable the enemies.
     	if(Application.loadedLevel == 8)
     	{
     	   if(hit.GetComponent<Collider>().tag=="Door")
		{
	       if(transform.GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))
		   {
		       isDoorOpened = true;
		        print ("Key is Opening "+hit.GetComponent<Collider>().name);
		        hit.GetComponent<Collider>().GetComponent<Rigidbody>().isKinematic = false;
		        hit.GetComponent<Collider>().GetComponent<DoorRotate>().enabled = true;
		        GetComponent<AudioSource>().PlayOneShot(dooropensound);
		   }
		}
     		
     	}
	}

    /// <summary>
    /// Waits five seconds, then enables CharterScript on the hit object and tyrerotate on its first
    /// four children.
    /// </summary>
    IEnumerator TrafficOn (ControllerColliderHit hit)
	{   
		yield return new WaitForSeconds(5f);
		hit.transform.GetComponent<CharterScript>().enabled = true;
		hit.transform.GetChild(0).GetComponent<tyrerotate>().enabled = true; 
		hit.transform.GetChild(1).GetComponent<tyrerotate>().enabled = true;
		hit.transform.GetChild(2).GetComponent<tyrerotate>().enabled = true;
		hit.transform.GetChild(3).GetComponent<tyrerotate>().enabled = true; 
		}
	/// <summary>
	/// Same five-second delay, but enables tyrerotate1 on the four children.
	/// </summary>
	IEnumerator TrafficOn1 (ControllerColliderHit hit)
	{   
		yield return new WaitForSeconds(5f);
		hit.transform.GetComponent<CharterScript>().enabled = true;
		hit.transform.GetChild(0).GetComponent<tyrerotate1>().enabled = true; 
		hit.transform.GetChild(1).GetComponent<tyrerotate1>().enabled = true;
		hit.transform.GetChild(2).GetComponent<tyrerotate1>().enabled = true;
		hit.transform.GetChild(3).GetComponent<tyrerotate1>().enabled = true; 
		}
	/// <summary>
	/// Hides the controls after 0.01 seconds, then one second later opens the success dialog and
	/// sets Time.timeScale to 0. With time frozen, other instances still inside WaitForSeconds stay
	/// paused until the time scale is restored.
	/// </summary>
	IEnumerator LevelComplete()
	{
	    yield return new WaitForSeconds(.01f);
		
		btns.SetActive(false);
		joysticks.SetActive(false);
		cashbar.SetActive(false);
		pasuebtn.SetActive(false);
		yield return new WaitForSeconds(1);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs>().Dia_Success();
		Time.timeScale = 0;
	}
	/// <summary>
	/// Silences the plane's AudioSource after 2 seconds and shows the success dialog 3 seconds
	/// after that, freezing time.
	/// </summary>
	IEnumerator LevelComplete2()
	{
	    yield return new WaitForSeconds(2f);
		plane.GetComponent<AudioSource>().enabled = false;
		yield return new WaitForSeconds(3);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs>().Dia_Success();
		Time.timeScale = 0;
	}
	
	  /// <summary>
	  /// Ends the eye-laser window that B_Fire opened one second earlier.
	  /// </summary>
	  IEnumerator Laseroff ()
		{   
      
      yield return new WaitForSeconds(1f);
      iseyeslaser = false;
	  
      EyeLasers.GetComponent<TargetDefiner>().enabled = false;
     
	  
	  EyeLasers.transform.GetChild(0).gameObject.GetComponent<LineRenderer>().enabled = false; 
      EyeLasers.transform.GetChild(1).gameObject.GetComponent<LineRenderer>().enabled = false;
  
		}

    /// <summary>
    /// Sets isBombmessage and hides BombMessage after three seconds.
    /// </summary>
    IEnumerator textoffbomb()
	{   
      
      yield return new WaitForSeconds(3f);
	  isBombmessage = true;
      BombMessage.gameObject.SetActive(false);
  
	}
	
	
	/// <summary>
	/// Returns the camera to its start mode two seconds after Fly.
	/// </summary>
	IEnumerator viewchange()
	{   
      
      yield return new WaitForSeconds(2f);
	  GameObject.FindWithTag("maincamera2").SendMessageUpwards("f_herostart");
	  
 
		}

	/// <summary>
	/// Delayed half of HulkConv. It shows the hulk bar and cash bar, hides the joysticks, shows
	/// attack buttons 0 to 3 and 6, and hides 5, 7 and 8. Button 4 is hidden in levels 3 to 12 and
	/// shown in all other levels.
	/// </summary>
	IEnumerator Hulkon()
	{   
      
      yield return new WaitForSeconds(.7f);
	  GameObject.FindWithTag("maincamera2").SendMessageUpwards("f_herostart");
	  mainbar.GetComponent<Image>().sprite = mainBarHulk;
	   cashbar.SetActive(true);
		joysticks.SetActive(false);
		btns.transform.GetChild(5).gameObject.SetActive(false);
		btns.transform.GetChild(0).gameObject.SetActive(true);
		btns.transform.GetChild(1).gameObject.SetActive(true);
		btns.transform.GetChild(2).gameObject.SetActive(true);
		btns.transform.GetChild(3).gameObject.SetActive(true);
			if(Application.loadedLevel==4)
		{
		   levl2keybtn = KilledEnemyCount>=10;
		   if(levl2keybtn)
		   {
              btns.transform.GetChild(10).gameObject.SetActive(true);
		      btns.transform.GetChild(9).gameObject.SetActive(false);
		   }
		}
		if(Application.loadedLevel==11)
		{
		   levl2keybtn = KilledEnemyCount>=25;
		   if(levl2keybtn)
		   {
              btns.transform.GetChild(10).gameObject.SetActive(true);
		      btns.transform.GetChild(9).gameObject.SetActive(false);
		   }
		}
		if(Application.loadedLevel==3 || Application.loadedLevel==4 || Application.loadedLevel==5 || Application.loadedLevel==6 || Application.loadedLevel==7 || Application.loadedLevel==8 || Application.loadedLevel==9 || Application.loadedLevel==10 || Application.loadedLevel==11 || Application.loadedLevel==12)
		{
		  btns.transform.GetChild(4).gameObject.SetActive(false);
		}
		else
		{
		 btns.transform.GetChild(4).gameObject.SetActive(true);
		}
		
		btns.transform.GetChild(6).gameObject.SetActive(true);
		btns.transform.GetChild(7).gameObject.SetActive(false);
		btns.transform.GetChild(8).gameObject.SetActive(false);
	
 
		
		// Same hand-off as PersonConv. Deactivating this object ends this coroutine and all others
		// on it.
		secondplayerdummy.SetActive(true);
		
		secondplayerdummy.transform.position = this.transform.position;
		secondplayerdummy.transform.rotation = this.transform.rotation;
		this.transform.gameObject.SetActive ( false );
		
 
		}
		/// <summary>
		/// Half a second after a level 3 hit, returns the struck object's animator to idle.
		/// </summary>
		IEnumerator backinidle(Collision hit)
	{
		
     
     yield return new WaitForSeconds(.5f);
	
		hit.collider.gameObject.GetComponent<Animator>().SetBool("isidle", true);
		hit.collider.gameObject.GetComponent<Animator>().SetBool("isReact", false);
		
	}
	
		/// <summary>
		/// Disables the hero's colliders and controls at once. After three seconds it shows the
		/// arrest and death messages, opens the failure dialog and freezes time.
		/// </summary>
		IEnumerator LevelFail()
	{
	    yield return new WaitForSeconds(.01f);
		transform.GetComponent<CapsuleCollider>().enabled = false;
		transform.GetComponent<CharacterController>().enabled = false;
		btns.SetActive(false);
		joysticks.SetActive(false);
		cashbar.SetActive(false);
		pasuebtn.SetActive(false);
		yield return new WaitForSeconds(3);
        arresteddialouge.SetActive(true);
		deathmessage.SetActive(true);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
		Time.timeScale = 0;
	}
	
		/// <summary>
		/// Hides the blood screen one second after it was shown.
		/// </summary>
		IEnumerator bloodscreenoff()
		{   
      
      yield return new WaitForSeconds(1f);
	  bloodscreen.SetActive(false);
 
		}
	
  }
