using UnityEngine;

/// <summary>
/// Aims the eye laser. While enabled, both beams (LineRenderer children 0 and 1) run from the eyes
/// to the nearest Enemy, BEnemy or PoliceMan within range, or straight ahead when none is.
/// </summary>
public class TargetDefiner : MonoBehaviour
{
	public float range = 20f;

	void Update()
	{
		Vector3 target = transform.position + transform.forward*range;
		float nearest = range;
		foreach(string targettag in new string[] { "Enemy", "BEnemy", "PoliceMan" })
		{
			foreach(GameObject go in GameObject.FindGameObjectsWithTag(targettag))
			{
				float distance = Vector3.Distance(transform.position, go.transform.position);
				if(distance<=nearest)
				{
					nearest = distance;
					target = go.transform.position;
				}
			}
		}
		for(int eye = 0; eye<2; eye++)
		{
			LineRenderer beam = transform.GetChild(eye).GetComponent<LineRenderer>();
			beam.SetPosition(0, transform.GetChild(eye).position);
			beam.SetPosition(1, target);
		}
	}
}
