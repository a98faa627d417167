using UnityEngine;

/// <summary>
/// Level 17's shooters. While enabled it keeps turned to the hero and fires a shot every few
/// seconds through its sound source (child 1).
/// </summary>
public class fireControllerEnemy : MonoBehaviour
{
	public AudioClip shotsound;
	public float firerate = 3f;
	private float firetimer;

	void Update()
	{
		GameObject player = GameObject.FindWithTag("Player");
		if(player==null)
			return;
		transform.LookAt(player.transform.position);
		firetimer += Time.deltaTime;
		if(firetimer>=firerate)
		{
			firetimer = 0;
			transform.GetChild(1).GetComponent<AudioSource>().PlayOneShot(shotsound);
		}
	}
}
