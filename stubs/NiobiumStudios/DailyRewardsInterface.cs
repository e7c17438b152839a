// Stand-in for Niobium Studios' Daily Rewards asset (DailyRewardsInterface, with the project's added static interimScreenCameraEvent): holds its canvas and the event, nothing more.
using UnityEngine;
using UnityEngine.Events;

namespace NiobiumStudios
{
	public class DailyRewardsInterface : MonoBehaviour
	{
		public static UnityEvent interimScreenCameraEvent = new UnityEvent();
		public Canvas canvas;
	}
}
