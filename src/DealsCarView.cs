/*
 * Shows one car in a 3D garage view. It copies CarProperties' cars into a list ordered by garage
 * number and finds the car named by Deals.CarViewin3D. It then spawns that car's prefab and fills
 * the health bars, speed text and four palette buttons. Update eases the main camera toward an
 * offset chosen by currentVehicleType. Palette slots switch the spawned Cars material and save the
 * choice per car, while slot 4 is the slider's custom color and opens a purchase panel unless the
 * color picker is bought.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DealsCarView : MonoBehaviour
{
	public Transform carSpawnPoint;
	public Text CarSpeed,CarHealth;

	public GameObject ColorButtonParent, ColorSliderPurchase;

	public Button ColorButton_1,ColorButton_2,ColorButton_3,ColorButton_4,ColorSliderButton;

	public Color ColorFromSlider,DemoColorFromSlider;

	public Slider DemoSlider;

	public List<_CarProperties> LocalGarageOrderView = new List<_CarProperties>();
	public GameObject[] healthBars;
	public GameObject[] speedBars;
	public Sprite barON,barOFF;

	/// <summary>
	/// Keeps its inspector value if no car name matches Deals.CarViewin3D.
	/// </summary>
	public int CarNumbertobeViewed;

	[HideInInspector]
	public GameObject CurrentVisibleCar;


	public static DealsCarView _inst;

	void Awake(){
		if (_inst==null) {
			_inst = this;
		}
		// With timeScale at 0, Time.deltaTime is 0 and the camera easing in Update would not move.
		Time.timeScale = 1;
	}

	public enum vehicleType{
		car,
		bus,
		miniBus
	}

	public vehicleType currentVehicleType;

	public void Start(){
		DeviceSize.isPhone ();
		StartCoroutine (_PreInitializing ());

	}

	IEnumerator _PreInitializing(){		
		//Car Sorting

		for (int i = 0; i < CarProperties._instance.Cars.Length; i++) 
		{
			LocalGarageOrderView.Add (CarProperties._instance.Cars [i]);		
		}

		// OrderBy is stable, so cars sharing a garage number keep their CarProperties order.
		LocalGarageOrderView = LocalGarageOrderView.OrderBy(x=>x._CarNumbInGarage).ToList();

		//Preselected Car Loading...

		for (int i = 0; i < LocalGarageOrderView.Count; i++) 
		{
			if (LocalGarageOrderView [i]._CarName == Deals.CarViewin3D) {
				CarNumbertobeViewed = i;
				break;
			}
		}

		yield return new WaitForEndOfFrame ();
		Init();
		// Removes any car shown before; the spawn height is forced to 1.5 while the point's x and
		// z are kept.
		Destroy (CurrentVisibleCar);
		carSpawnPoint.position = new Vector3 (carSpawnPoint.position.x,1.5f,carSpawnPoint.position.z);
		// The prefab path is the car name itself, so Deals.CarViewin3D must match a prefab under
		// Resources/CarsPrefab.
		CurrentVisibleCar = Instantiate(Resources.Load("CarsPrefab/" + Deals.CarViewin3D),carSpawnPoint.position,carSpawnPoint.rotation) as GameObject;
		CurrentVisibleCar.transform.parent = Camera.main.GetComponent<MouseOrbitImproved> ().garageBaseObject;

		currentVehicleType = vehicleType.car;
	}

	void Init(){
		// Lights the first _Health of six bars: a _Health of 4 turns bars 0 to 3 on and bars 4 and
		// 5 off. healthBars needs at least six entries and _PalleteColor at least four.
		for (int i = 0; i < 6; i++) {
			if (i < LocalGarageOrderView [CarNumbertobeViewed]._Health) {		
				healthBars [i].GetComponent<Image>().sprite = barON;
			} else {
				healthBars [i].GetComponent<Image>().sprite = barOFF;
			}
		}
		CarSpeed.text = LocalGarageOrderView [CarNumbertobeViewed]._Speed.ToString () + "mph";
		ColorButton_1.GetComponent<Image> ().color = LocalGarageOrderView [CarNumbertobeViewed]._PalleteColor [0];
		ColorButton_2.GetComponent<Image> ().color = LocalGarageOrderView [CarNumbertobeViewed]._PalleteColor [1];
		ColorButton_3.GetComponent<Image> ().color = LocalGarageOrderView [CarNumbertobeViewed]._PalleteColor [2];
		ColorButton_4.GetComponent<Image> ().color = LocalGarageOrderView [CarNumbertobeViewed]._PalleteColor [3];

		// These three buses get no palette buttons; only the slider button shows, moved to x -54.
		if (Deals.CarViewin3D == "Topsy_Turvy_Bus" || Deals.CarViewin3D == "Minibird_Bus" || Deals.CarViewin3D == "Monster_Bus")
		{
			ColorButton_1.transform.parent.gameObject.SetActive (false);
			ColorButton_2.transform.parent.gameObject.SetActive (false);
			ColorButton_3.transform.parent.gameObject.SetActive (false);
			ColorButton_4.transform.parent.gameObject.SetActive (false);
			ColorSliderButton.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-54, -125);
			ColorSliderButton.gameObject.SetActive (true);
		} 
		else
		{
			ColorButtonParent.SetActive (true);
			ColorButton_1.transform.parent.gameObject.SetActive (true);
			ColorButton_2.transform.parent.gameObject.SetActive (true);
			ColorButton_3.transform.parent.gameObject.SetActive (true);
			ColorButton_4.transform.parent.gameObject.SetActive (true);
			ColorSliderButton.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (100, -125);
			ColorSliderButton.gameObject.SetActive (true);
			ColorSliderPurchase.SetActive (false);
		}

	}


	void Update()
	{
		if (currentVehicleType == vehicleType.bus) {
			// Lerping by Time.deltaTime moves the camera that fraction of the remaining distance
			// each frame, an eased approach of about 1.7% per frame at 60 fps.
			Camera.main.transform.localPosition = Vector3.Lerp (Camera.main.transform.localPosition, new Vector3 (-1.6f, 0, -10.7f), 1 * Time.deltaTime);
		}else if (currentVehicleType == vehicleType.miniBus) {
			Camera.main.transform.localPosition = Vector3.Lerp (Camera.main.transform.localPosition, new Vector3 (-0.8f, -1.4f, -11.5f), 1 * Time.deltaTime);
		}else{
			Camera.main.transform.localPosition = Vector3.Lerp (Camera.main.transform.localPosition, new Vector3 (-0.43f, -2.06f, -11.95f), 1 * Time.deltaTime);
		}
	}

	public void CloseSliderPurchaseButton(){
		ColorButtonParent.SetActive (true);
		ColorSliderPurchase.SetActive (false);

		// PlayerPrefs.GetInt returns 0 for an absent key, so a car with no saved slot gets
		// material 0.
		int getCurrentColoredMat = PlayerPrefs.GetInt ("TempCurrentColorOf_" + LocalGarageOrderView [CarNumbertobeViewed]._CarName);
		Debug.Log("Color code : " + getCurrentColoredMat);
		FindObjectOfType<Cars>().SwitchColor(getCurrentColoredMat);
	}

	public void Demo_ColorSliderValueChange(){
		
		//Color No1 to No2
		if (DemoSlider.value >= 0.0f && DemoSlider.value <= 1.0f) {
			DemoColorFromSlider.r = 1.0f - DemoSlider.value;
			DemoColorFromSlider.g = DemoSlider.value;
			DemoColorFromSlider.b = 0;
			Demo_SliderColorApplication (DemoColorFromSlider);
		}

		//Color No2 to No3
		if (DemoSlider.value > 1.0f && DemoSlider.value <= 2.0f) {
			float t = (DemoSlider.value - 1.0f) / (2.0f - 1.0f);
			DemoColorFromSlider.g = 1.0f - t;
			DemoColorFromSlider.b = t;
			DemoColorFromSlider.r = 0;
			Demo_SliderColorApplication (DemoColorFromSlider);
		}

		//Color No3 to No4
		if (DemoSlider.value > 2.0f && DemoSlider.value <= 3.0f) {
			float t = (DemoSlider.value - 2.0f) / (3.0f - 2.0f);
			DemoColorFromSlider.g = 0;
			DemoColorFromSlider.b = 1.0f - t;
			DemoColorFromSlider.r = t;
			Demo_SliderColorApplication (DemoColorFromSlider);
		}

		//Color No4 to No1
		if (DemoSlider.value > 3.0f && DemoSlider.value <= 4.0f) {
			float t = (DemoSlider.value - 3.0f) / (4.0f - 3.0f);
			DemoColorFromSlider.g = 0;
			DemoColorFromSlider.b = 0;
			DemoColorFromSlider.r = 1.0f - t;
			Demo_SliderColorApplication (DemoColorFromSlider);
		}

		//BW Grey
		if (DemoSlider.value > 4.0f) {
			float t = (DemoSlider.value - 4.0f) / (5.0f - 4.0f);
			DemoColorFromSlider.g = t;
			DemoColorFromSlider.b = t;
			DemoColorFromSlider.r = t;
			Demo_SliderColorApplication (DemoColorFromSlider);
		}
	}

	//------------For FreeVersion----------

	public void ColorButton_MultipleColor_func(int MatNo){
		// Slot 4 is the custom slot painted by Demo_SliderColorApplication; any other slot is
		// applied and saved at once.
		if (MatNo != 4) {
			FindObjectOfType<Cars> ().SwitchColor (MatNo);
			PlayerPrefs.SetInt("TempCurrentColorOf_" + LocalGarageOrderView[CarNumbertobeViewed]._CarName, MatNo);
			PlayerPrefs.Save ();
		} else {
			// Without the picker purchase, the palette is swapped for the purchase panel and
			// nothing is saved. With it, slot 4 is saved, and the color comes from the slider.
			if (RALVENIXGameConstants.IsColorPickerPurchased == false) {
				ColorButtonParent.SetActive (false);
				ColorSliderPurchase.SetActive (true);
			}else{
				PlayerPrefs.SetInt("TempCurrentColorOf_" + LocalGarageOrderView[CarNumbertobeViewed]._CarName, MatNo);
				PlayerPrefs.Save ();
			}
		}
	}

	public void CloseSlider(){
		ColorButtonParent.SetActive (true);
	}

	public void Demo_SliderColorApplication(Color DemoSliderVal){
		// The argument is replaced by DemoColorFromSlider, so the applied color is always the
		// field's current value.
		DemoSliderVal = DemoColorFromSlider;
		if(FindObjectOfType<Cars> () != null)
		{
			// The color is written into material slot 4 before switching to it; without a Cars
			// object nothing happens.
			FindObjectOfType<Cars> ().myMaterials[4].color = DemoSliderVal;
			FindObjectOfType<Cars> ().SwitchColor (4);
		}
	}

	public void BackToDeals(){
		SceneManager.LoadScene ("Deals");
	}
}
