using UnityEngine;

/// <summary>
/// The hero's life, on the MainCamera. HeroController takes life from lifecount while attackers
/// hit, and lets an attacker kill the hero once lifeEnd is set. Its Start runs once per level load,
/// so it also resets the kill count and the form, which HeroController's statics keep across a load
/// and HeroController's Start cannot reset: the powered body runs that at its first form change.
/// </summary>
public class herohealth : MonoBehaviour
{
	public float lifecount;
	public static bool lifeEnd;

	void Start()
	{
		lifeEnd = false;
		HeroController.KilledEnemyCount = 0;
		HeroController.convcount = 0;
	}

	void Update()
	{
		if(lifecount<=0)
		{
			lifeEnd = true;
		}
	}
}
