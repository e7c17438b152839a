using UnityEngine;

/// <summary>
/// The tick shown over a checkpoint when it is reached (MainParker sends "showTickMark"); it hides
/// again after showTime seconds.
/// </summary>
public class TickMark : MonoBehaviour
{
	public float showTime = 1.5f;

	void showTickMark()
	{
		gameObject.SetActive(true);
		CancelInvoke("Hide");
		Invoke("Hide", showTime);
	}

	void Hide()
	{
		gameObject.SetActive(false);
	}
}
