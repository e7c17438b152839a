/*
 * Counts a traffic violation when a car crosses a double line. On entry it flags ignoredRule,
 * increments GameConstants.signaldemage, sets a five-second notification time and refreshes the
 * damage display. Outside free mode it then latches damageDone and deactivates itself, so each
 * line counts once. In free mode it stays active and counts every entry. Start picks the
 * companion's message texts.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class DoubleLine : MonoBehaviour
{
    bool damageDone;
    public string msg1;
    public string msg2;
    string reason = "Double line crossed!";
    string[] texts = { "Careful! You’ll ruin the car.", "Ouch! We could’ve gotten hurt." };
    int damageCoolDown = 2;
    void Start()
    {
        if (GameManager.gameManager != null)
        {
            if (GameManager.gameManager.CompanionSelect.justin)
            {
                msg1 = "Double line crossed!";
                msg2 = "Double line crossed!";
            }
            else
            {
                // The integer Range excludes its upper bound, so either text can be shown.
                msg1 = texts[Random.Range(0, texts.Length)];
                msg2 = "Double line crossed!";
            }
        }
    }

    void Update()
    { }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Car")
        {
            // damageDone is set only outside free mode, so in free mode this check never blocks a
            // repeat count.
            if (!damageDone)
            {
                GameManager.gameManager.ignoredRule = true;
                GameConstants.signaldemage++;
                GameManager.gameManager.notificationTime = 5;

                if (UIManager.ui != null)
                {
                    UIManager.ui.UpdateDamage();
                }
                if (!GameManager.gameManager.isFreeMode) //Dont deduct damage in Freedrive Mode
                {
                    print("duducted from double line " + col.gameObject.name + " this name " + gameObject.name);
                    damageDone = true;
                    // Deactivating the object stops every later trigger callback on it. Only
                    // re-enabling it makes the line count again.
                    gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Clearing the latch allows a new count, but only once the object is active again.
    /// </summary>
    void ResetDamage()
    {
        damageDone = false;
    }
}
