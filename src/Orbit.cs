/*
 * Orbits the attached camera around the object tagged Car while the left mouse button is held,
 * turning mouse movement into the yaw and pitch kept in x and y. After that, every frame, a ray
 * from the car towards the camera pulls the camera in to any surface it hits.
 */
using UnityEngine;

public class Orbit : MonoBehaviour {

    public Camera mainCamera;
    public Transform player;
    public float distance = 5.0f;
    public float xSpeed = 120.0f;
    public float ySpeed = 120.0f;

    public float distanceMin = .5f;
    public float distanceMax = 15f;

    protected float x = 0.0f;
    protected float y = 0.0f;
    private bool click = false;
    private float curDist;

    // Use this for initialization
    void Start () {
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        mainCamera = Camera.main;
    }

    //Moves and Rotates Car
    void LateUpdate()
    {
        if (player == null) {
            player = GameObject.FindGameObjectWithTag("Car").transform;
            return;
        }

        //Mouse input               
        if (Input.GetMouseButton(0))
        {
            // Horizontal speed scales with distance: at distance 5, one unit of Mouse X adds
            // 120*5*0.02 = 12 degrees, while one unit of Mouse Y changes pitch by 2.4.
            x += Input.GetAxis("Mouse X") * xSpeed * distance * 0.02f;
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;

            Quaternion rotation = Quaternion.Euler(y, x, 0);

            Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
            Vector3 position = rotation * negDistance + player.position;
            transform.rotation = rotation;
            transform.position = position; 

            float xAngle = transform.rotation.x;

            if (Input.GetMouseButton(1))
            {
                player.eulerAngles = new Vector3(mainCamera.transform.eulerAngles.x + xAngle, transform.eulerAngles.y, transform.eulerAngles.z);
            }

            //Mouse wheel pressed
            if (Input.GetMouseButtonDown(2))
            {
                if (!click)
                {
                    click = true;
                    curDist = distance;
                    // Evaluates to -1 whatever the distance, which puts the camera 1 unit on the
                    // other side of the car. A second middle click restores the saved distance,
                    // and both clicks only register while the left button is held.
                    distance = (distance - distance) - 1f;
                }
                else
                {
                    distance = curDist;
                    click = false;
                }
            }
        }

        //LimitCameraDistance && avoid wall
        RaycastHit wallHit = new RaycastHit();
        if (Physics.Raycast(player.position, (transform.position - player.position).normalized, out wallHit, (distance > 0f) ? distance : -distance))
        {
            transform.position = wallHit.point;
        }
    }
}
