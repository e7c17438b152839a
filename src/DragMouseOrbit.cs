/*
 * Turns this transform by mouse drag. Horizontal movement adds yaw and vertical movement adds
 * pitch, and the pitch is clamped to 0–30 degrees. Each frame moves toward the target angles with
 * a Lerp. ResetCam loads build index 1 after 1.1 seconds.
 */
using UnityEngine;

public class DragMouseOrbit : MonoBehaviour 
{


	public float _sensitivity;

	private Vector3 _mouseReference;

	private Vector3 _mouseOffset;

	private Vector3 _rotation;

	private bool _isRotating;


	public float minCameraLimit;

	public Transform cam;

	public Vector3 originalPos;

	public Quaternion originalRot;
	public float smoothing = 10.0f;
	bool reset;

	void Start ()
	{
		_rotation = Vector3.zero;



	}

	void Update ()
	{

		if (Input.GetMouseButtonDown (0))

		{
			// Pressing the button starts rotation only in the car-select scene, though the
			// reference point is recorded in every scene. OnMouseDown starts rotation in any
			// scene.
			if (GameConstants.constants.currentScene == GameConstants.Scenes.CAR_SELECT) {
												
											_isRotating = true;
			}
												_mouseReference = Input.mousePosition;
										}

		if (_isRotating)

		{
			_mouseOffset = (Input.mousePosition - _mouseReference);
		
			// For example, a sensitivity of 0.1 and a 50-pixel drag to the right add 5 degrees of
			// yaw.
			_rotation.y = (_mouseOffset.x*_sensitivity);
			_rotation.x = (-_mouseOffset.y*_sensitivity);
		
			Vector3 targetAngles = transform.eulerAngles;

			targetAngles += _rotation;


			targetAngles.x = Mathf.Clamp (targetAngles.x, 0, 30);

			// Each frame covers smoothing*deltaTime of the gap. At 10 and 0.016 seconds, that is
			// 0.16 of the remaining angle.
			transform.eulerAngles =  Vector3.Lerp (transform.eulerAngles, targetAngles, smoothing * Time.deltaTime);

			// Resetting the reference every frame makes the offset the movement since the last
			// frame, not since the press.
			_mouseReference = Input.mousePosition;



		}

		if (Input.GetMouseButtonUp (0)) {

			_isRotating = false;

				}


	}

	void OnMouseDown ()

	{

		_isRotating = true;

		_mouseReference = Input.mousePosition;

		

	}

	void OnMouseUp ()

	{

		_isRotating = false;

		
	}


	/// <summary>
	/// Back runs 1.1 seconds later and loads build index 1.
	/// </summary>
	public void ResetCam(){

		reset = true;
	
		Invoke ("Back", 1.1f);


	}


	void Back(){

		Application.LoadLevel (1);

	}

}
