/*
 * Pauses the camera's updates while this object overlaps a collider tagged wall and resumes them
 * when it leaves.
 */
using UnityEngine;

public class Chaser : MonoBehaviour {
    CarCameras cam;
    // Use this for initialization
    void Start () {

       cam = FindObjectOfType<CarCameras>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "wall")
        {
            cam.stopCameraUpdate = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "wall")
        {
            cam.stopCameraUpdate = false;
        }
    }
}
