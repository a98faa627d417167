using UnityEngine;

/// <summary>
/// Swings a door open about Y once enabled: 90 degrees at a steady speed, then it stops.
/// </summary>
public class DoorRotate : MonoBehaviour
{
	public float speed = 90f;
	private float openangle;

	void Update()
	{
		if(openangle>=90)
			return;
		float step = System.Math.Min(speed*Time.deltaTime, 90-openangle);
		transform.Rotate(0, step, 0);
		openangle += step;
	}
}
