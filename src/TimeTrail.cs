using UnityEngine;

/// <summary>
/// The cars of a time trial, driven one after another: after each completed spot GameManager
/// passes the success count, and the car with that index becomes the player's car.
/// </summary>
public class TimeTrail : MonoBehaviour
{
	public GameObject[] cars;

	public void carchanging(int successCount)
	{
		if (successCount < cars.Length)
		{
			GameManager.gameManager.SwitchCar(successCount);
		}
	}
}
