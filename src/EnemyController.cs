using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Drives an Enemy, PoliceMan or BEnemy. While enabled it chases the active hero and, within its
/// stoppingDistance, plays "attack", the state HeroController takes damage from. HeroController
/// takes enemylifecount down on each hit; when it runs out the enemy dies once, counting one kill.
/// </summary>
public class EnemyController : MonoBehaviour
{
	public float enemylifecount;
	public GameObject bloodparticles;
	private bool isDead;

	void Update()
	{
		if(isDead)
			return;
		Animator animator = GetComponent<Animator>();
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
		if(enemylifecount<=0)
		{
			isDead = true;
			HeroController.KilledEnemyCount++;
			animator.Play("death");
			GetComponent<Collider>().enabled = false;
			agent.enabled = false;
			// Destroyed shortly after, so it leaves the lists HeroController finds by tag.
			Destroy(gameObject, 2f);
			return;
		}
		GameObject player = GameObject.FindWithTag("Player");
		if(player==null)
			return;
		if(Vector3.Distance(transform.position, player.transform.position) <= agent.stoppingDistance)
		{
			transform.LookAt(player.transform.position);
			animator.SetBool("isRunning", false);
			animator.Play("attack");
		}
		else
		{
			agent.SetDestination(player.transform.position);
			animator.SetBool("isRunning", true);
			animator.Play("run");
		}
	}
}
