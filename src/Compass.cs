/*
 * Each frame, turns this object to point on the horizontal plane at a target. The target is the
 * current parking spot or its checkpoint, or in FreeDrive mode the first spawned star. It also
 * measures the car's distance to the parking spot but writes only a blank into the UI distance
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Compass : MonoBehaviour
{
    public Transform target = null;
    Vector3 lookPoint;
    public CarCameras cam;
    public Text distance;
    float _distance = 0.0f;
    public Transform T;

    // Use this for initialization
    void Start()
    {
        transform.localPosition = new Vector3(0.0f, 0.47f, 1.885f);
        transform.localScale = Vector3.one * 1.5f;
    }

    // Update is called once per frame
    void Update()
    {

        if (RALVENIXGameConstants.GameMode != "FreeDrive")
        {
            T = GameManager.gameManager.currentParkingspot.transform;

            // When a checkpoint is assigned, it takes priority over the parking spot.
            if (GameManager.gameManager.currentParkingspot.GetComponent<MainParker>().myCheckPoint != null)
                T = GameManager.gameManager.currentParkingspot.GetComponent<MainParker>().myCheckPoint.transform;
        }
        else
        {
            // T keeps its last value when the first star slot is empty.
            if (StarSpawner.starSpawn.spawnedStars[0] != null)
            {
                T = StarSpawner.starSpawn.spawnedStars[0].transform;
            }
        }

        if (T != null)
        {
            // _distance raises the look point by a tenth of the previous frame's distance; for
            // example, 30 units raises it by 3.
            lookPoint = new Vector3(T.position.x, T.position.y + _distance / 10, T.position.z);
            transform.LookAt(lookPoint);
            Vector3 targetPostition = new Vector3(T.position.x, this.transform.position.y, T.position.z);

            Quaternion rotation = Quaternion.LookRotation(targetPostition - transform.position);

            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 5.0f * Time.deltaTime);

            // Zeroing local x and z leaves the pointer turning only about its vertical axis.
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);

            if (distance != null)
            {
                _distance = Vector3.Distance(GameManager.gameManager.myCar.transform.position, GameManager.gameManager.currentParkingspot.transform.position);
                if (UIManager.ui != null && UIManager.ui.distanceText != null)
                {
                    UIManager.ui.distanceText.text = " ";
                }
            }
        }

    }
}
