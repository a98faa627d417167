using UnityEngine;

/// <summary>
/// Spins a wheel that is turned the other way about its axle while enabled.
/// </summary>
public class tyrerotate1 : MonoBehaviour
{
	public float speed = 360f;

	void Update()
	{
		transform.Rotate(-speed*Time.deltaTime, 0, 0);
	}
}
