/*
 * Walks an object around a looping list of waypoints taken from a sibling SAICWaypointsContainer,
 * turning to face each next point once within 1 unit. When the player's car is more than 100 units
 * away and the object is not a train, its MoveForward, Animator and children are switched off. A
 * one-second timer then brings them back.
 */
using UnityEngine;

public class SmartPedestrian : MonoBehaviour {
    public SAICWaypointsContainer waypointsContainer ;
    Animator anim;
    int currentWaypoint = 0;
    bool triggered = false;
    public float timer;
    public bool isTrain;
    // Use this for initialization
    void Start() {
        // Searches the siblings under the same parent; if several carry a container, the last one
        // found is used.
        foreach (Transform child in transform.parent)
        {
            if (child.GetComponent<SAICWaypointsContainer>() != null)
            {
                waypointsContainer = new SAICWaypointsContainer();
                waypointsContainer = child.GetComponent<SAICWaypointsContainer>();
            }
        }
        // A missing container or empty list is only logged here, so Start still goes on to set up
        // the animation.
        try
        {
            MoveTowards(waypointsContainer.waypoints[currentWaypoint].position);
        }
        catch (System.Exception)
        {
            Debug.Log("Problem in Smart Pedestrians. GameObject : " + gameObject.name);
        }
        if (!isTrain)
        {
            anim = GetComponent<Animator>();
            anim.Play("Walk");
        }
    }

    // Update is called once per frame
    void Update() {
        // A positive timer means the object is dormant. When it runs out, the object wakes if the
        // car is within 100 units; otherwise it waits another second.
        if(timer>0)
        {
            timer -= Time.deltaTime;

            if(timer<=0)
            {
                if (Vector3.Distance(GameManager.gameManager.myCar.transform.position,transform.position)<100)
                {
                    GetComponent<MoveForward>().enabled = true;
                    GetComponent<Animator>().enabled = true;
                    foreach (Transform child in transform)
                    {
                        child.gameObject.SetActive(true);
                    }
                }
                else
                {
                    timer = 1;
                }

            }
            
        }
        else
        {
            // Within 1 unit of the target, it advances and wraps: with 3 waypoints the index goes
            // 2, then 0.
            if (Vector3.Distance(transform.position, waypointsContainer.waypoints[currentWaypoint].position) < 1)
            {
                currentWaypoint++;
                if (currentWaypoint > waypointsContainer.waypoints.Count - 1)
                {
                    currentWaypoint = 0;
                }
                MoveTowards(waypointsContainer.waypoints[currentWaypoint].position);
            }
        }
        // Runs every frame while the car is far, resetting the timer to 1. So waking happens about
        // one second after the car comes back within 100 units.
        if (Vector3.Distance(GameManager.gameManager.myCar.transform.position, transform.position) > 100 && isTrain == false)
        {
            GetComponent<MoveForward>().enabled = false;
            GetComponent<Animator>().enabled = false;
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(false);
            }
            timer = 1;
        }
	}

    void MoveTowards(Vector3 Destination)
    {
        transform.LookAt(Destination);
    }
}
