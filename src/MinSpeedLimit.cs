/*
 * Penalizes the car for driving too slowly or too fast inside a speed sign zone. While the car
 * stays in the trigger, the car's speed times two is compared with speedLimit, as a minimum or a
 * maximum depending on the flags. The first violation in a pass shows a coin penalty and raises
 * signaldemage. It also flags ignoredRule and refreshes the damage display. If currentDamage is
 * then at or below zero and revive is off, the game state is set to GAMELOSE. damageReceived
 * resets when the car leaves, so each pass through the zone costs at most one penalty.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class MinSpeedLimit : MonoBehaviour {
    /// <summary>
    /// With both flags set, only the minimum check runs. With neither set, the zone never
    /// penalizes.
    /// </summary>
    public bool isMinSpeedLimit, isMaxSpeedLimit;
    public int speedLimit = 50;
    public string msg1;
    public string msg2;
    string reason ="Don't break the speed limit! max";
    bool damageReceived;
    VehicleControl car;

    bool noDamagepurchased;

    string[] texts = { "Careful! You’ll ruin the car.", "Ouch! We could’ve gotten hurt." };

    void Start () {
        noDamagepurchased = GameConstants.ComboPurchased;

        if (GameManager.gameManager != null)
        {
            if (GameManager.gameManager.CompanionSelect.justin)
            {
                msg1 = "When you miss the speed limit sign, you lose a life.";
                msg2 = "Careful! You’re down to last life.";
            }
            else
            {
                msg1 = texts[Random.Range(0, texts.Length)];
                msg2 = "Careful! You’re down to last life.";
            }
        }
        // The car is cached from GameManager when it exists. OnTriggerStay falls back to a scene
        // search if it is still null.
        if (GameManager.gameManager != null)
            car = GameManager.gameManager.myCar;
	}
	
    void OnTriggerStay(Collider col)
    {
        if(col.gameObject.tag == "Car")
        {
              if(car == null)
            {
                // The frame that finds the car returns at once, so checks begin on the next
                // OnTriggerStay.
                car = FindObjectOfType<VehicleControl>();
                return;
            }
            if (isMinSpeedLimit)
            {
            // Speed is doubled before the comparison. With a limit of 50, a speed of 20 gives 40
            // and is penalized, while 25 gives 50 and passes, since the test is strictly less.
            if (car.speed * 2 < speedLimit && !damageReceived)
            {
                    if (GameManager.gameManager == null)
                    { return;
                    }
                CustomPlayerController myPC = GameManager.gameManager.myCar.GetComponent<CustomPlayerController>();
                if (UIManager.ui != null)
                {
                    // The penalty is shown as a negative amount, RoadSignsCoinsPenalty negated.
                    UIManager.ui.ShowRewardPenaltyNotification(-(RALVENIXGameConstants.RoadSignsCoinsPenalty), reason);
                }
              
            GameManager.gameManager.ignoredRule = true;
                GameConstants.signaldemage++;
                GameManager.gameManager.notificationTime = 5;
            damageReceived = true;

            if (UIManager.ui != null)
            {
                UIManager.ui.UpdateDamage();
            }

            // currentDamage is read after UpdateDamage has run. Losing needs damage at or below
            // zero and revive off.
            if (GameManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn)
            {
                GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
            }
             }
            }
            else if (isMaxSpeedLimit)
            {
                // With a limit of 50, a speed of 26 gives 52 and is penalized. A speed of exactly
                // 25 gives 50 and is not, since the test is strictly greater.
                if (car.speed * 2 > speedLimit && !damageReceived)
                {
                    if (GameManager.gameManager == null)
                    {
                        return;
                    }
                    CustomPlayerController myPC = GameManager.gameManager.myCar.GetComponent<CustomPlayerController>();
                    if (UIManager.ui != null)
                    {
                        UIManager.ui.ShowRewardPenaltyNotification(-(RALVENIXGameConstants.RoadSignsCoinsPenalty), reason);
                    }

                    GameManager.gameManager.ignoredRule = true;
                    GameConstants.signaldemage++;
                    GameManager.gameManager.notificationTime = 5;
                    damageReceived = true;

                    if (UIManager.ui != null)
                    {
                        UIManager.ui.UpdateDamage();
                    }

                    if (GameManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn)
                    {
                        GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
                    }
                }
            }

        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Car")
        {
            // Leaving the zone clears the latch, so the next pass can be penalized again.
            damageReceived = false;
            
        }
    }


}
