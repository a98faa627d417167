using UnityEngine;

/// <summary>
/// Spins a wheel about its axle while enabled.
/// </summary>
public class tyrerotate : MonoBehaviour
{
	public float speed = 360f;

	void Update()
	{
		transform.Rotate(speed*Time.deltaTime, 0, 0);
	}
}
