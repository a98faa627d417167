using UnityEngine;

/// <summary>
/// The hero's life, on the MainCamera. HeroController takes life from lifecount while attackers
/// hit, and lets an attacker kill the hero once lifeEnd is set.
/// </summary>
public class herohealth : MonoBehaviour
{
	public float lifecount;
	public static bool lifeEnd;

	void Start()
	{
		lifeEnd = false;
	}

	void Update()
	{
		if(lifecount<=0)
		{
			lifeEnd = true;
		}
	}
}
