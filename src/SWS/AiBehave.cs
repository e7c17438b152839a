/*
 * Stops this object's minimalMove while a Car-tagged collider is in its trigger and restarts it at
 * speed 5 one second after the car leaves. The static stopRotation flag is shared by every
 * instance; it is set during the stop and cleared on restart. fixedRotation keeps local z rotation
 * at zero each frame.
 */
using UnityEngine;
using System.Collections;

namespace SWS
{
    public class AiBehave : MonoBehaviour
    {
        minimalMove _move;
        public static bool stopRotation;

        public bool fixedRotation;

        // Use this for initialization
        void Start()
        {
            _move = gameObject.GetComponent<minimalMove>();
            stopRotation = false;
        }

        // Update is called once per frame
        void Update()
        {
            if (fixedRotation)
            {
                transform.localRotation = Quaternion.Euler(new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0.0f));
            }
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Car")
            {
                // Stopping startcar first keeps a pending restart from firing while a car is
                // inside again.
                StopCoroutine("startcar");
                stopRotation = true;
                _move.ChangeSpeed(0.0f);
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (other.gameObject.tag == "Car")
            {
                StartCoroutine("startcar");
            }
        }

        IEnumerator startcar()
        {
            yield return new WaitForSeconds(1f);
            stopRotation = false;
            _move.ChangeSpeed(5.0f);
            StopCoroutine("startcar");
        }
    }

}
