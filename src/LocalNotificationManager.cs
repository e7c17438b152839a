/*
 * A MonoBehaviour whose Start and ScheduleNotification bodies are both empty.
 */
using UnityEngine;

public class LocalNotificationManager : MonoBehaviour
{

		void Start ()
		{
		
		}

		void ScheduleNotification ()
		{
		}
}
