using UnityEngine;

/// <summary>
/// The end-of-level dialogs, on the MainCamera. Both stay hidden until a level ends.
/// </summary>
public class GameDialogs : MonoBehaviour
{
	public GameObject successdialog;
	public GameObject faileddialog;

	public void Dia_Success()
	{
		successdialog.SetActive(true);
	}

	public void Dia_Failed()
	{
		faileddialog.SetActive(true);
	}
}
