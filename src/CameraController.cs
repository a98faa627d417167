using UnityEngine;

/// <summary>
/// The follow camera (tagged "maincamera2"). HeroController's messages choose the view
/// (f_herostart, f_herofly) and the body followed (SetTar2 the normal, SetTar3 the powered one).
/// </summary>
public class CameraController : MonoBehaviour
{
	public GameObject target2;
	public GameObject target3;
	public Vector3 startoffset = new Vector3(0, 3, -6);
	public Vector3 flyoffset = new Vector3(0, 8, -12);
	private GameObject target;
	private Vector3 offset;

	void Start()
	{
		target = target2;
		offset = startoffset;
	}

	void f_herostart()
	{
		offset = startoffset;
	}

	void f_herofly()
	{
		offset = flyoffset;
	}

	void SetTar2()
	{
		target = target2;
	}

	void SetTar3()
	{
		target = target3;
	}

	void Update()
	{
		transform.position = target.transform.position + offset;
		transform.LookAt(target.transform.position);
	}
}
