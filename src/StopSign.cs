using UnityEngine;

/// <summary>
/// Stop-sign zone: a car that drives through without coming to a stop breaks the rule and loses a
/// life like at DoubleLine and MinSpeedLimit. Cars coming from the side the sign does not face
/// pass CorrectEntryForStop first, which sets collidedWithWrongSide, and are let through.
/// </summary>
public class StopSign : MonoBehaviour
{
	public bool collidedWithWrongSide;
	public float stopSpeed = 1f;
	string reason = "Stop at the stop sign!";
	bool stopped;

	void OnTriggerStay(Collider col)
	{
		if (col.gameObject.tag == "Car" && GameManager.gameManager != null && GameManager.gameManager.myCar != null
			&& GameManager.gameManager.myCar.speed < stopSpeed)
		{
			stopped = true;
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag != "Car" || GameManager.gameManager == null)
		{
			return;
		}
		if (!stopped && !collidedWithWrongSide)
		{
			if (UIManager.ui != null)
			{
				UIManager.ui.ShowRewardPenaltyNotification(-(RALVENIXGameConstants.RoadSignsCoinsPenalty), reason);
			}
			GameManager.gameManager.ignoredRule = true;
			GameConstants.signaldemage++;
			GameManager.gameManager.notificationTime = 5;
			if (UIManager.ui != null)
			{
				UIManager.ui.UpdateDamage();
			}
			if (GameManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn)
			{
				GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
			}
		}
		stopped = false;
		collidedWithWrongSide = false;
	}
}
