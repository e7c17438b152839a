using UnityEngine;

/// <summary>
/// The cars of a multi-parking level, which spawns none of its own. The first becomes the player's
/// car before GameManager.Start reads it; each checkpoint hands over to the next (Switch).
/// </summary>
public class SwitchCar : MonoBehaviour
{
	public GameObject[] cars;
	int current;

	void Awake()
	{
		if (cars.Length > 0)
		{
			FindObjectOfType<GameManager>().chagecarfortimetrial(cars[0]);
		}
	}

	public void Switch()
	{
		if (current + 1 < cars.Length)
		{
			current++;
			GameManager.gameManager.chagecarfortimetrial(cars[current]);
		}
	}
}
