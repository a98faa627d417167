using UnityEngine;

/// <summary>
/// Drives a traffic vehicle forward at its speed while enabled.
/// </summary>
public class CharterScript : MonoBehaviour
{
	public float speed = 10f;

	void Update()
	{
		transform.position = transform.position + transform.forward*speed*Time.deltaTime;
	}
}
