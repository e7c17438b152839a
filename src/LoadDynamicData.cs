/*
 * One persistent instance fills static game tables from two JSON documents: game data keyed by
 * level number and vehicle data keyed by vehicle name. Start loads the bundled Resources copies
 * first so the tables are filled at once. When online, a coroutine then downloads fresh copies,
 * falls back to the bundled text for any that fails, and repopulates. populateValues parses both
 * strings and must run its loaders in order, because loadTargetsCityDriving reads
 * CrazyCarName.Length and SedanStarCoins written by the two loaders before it.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;


/// <summary>
/// Fills the level dialogue arrays in GameConstants and the vehicle coin targets in
/// RALVENIXGameConstants. Data comes from bundled resources and, when online, from downloaded JSON.
/// </summary>
public class LoadDynamicData : MonoBehaviour
{
		/// <summary>
		/// Set by the first Awake; later copies destroy their GameObject.
		/// </summary>
		public static LoadDynamicData dynamicData;
		public SimpleJSON.JSONNode dynamic_Academy_Data;
		public SimpleJSON.JSONNode dynamic_vehicle_Data;
		public SimpleJSON.JSONNode dynamic_CrazyTown_Data;
		/// <summary>
		/// Parsed root feed; it is assigned only when the root download succeeds.
		/// </summary>
		public SimpleJSON.JSONNode root_values;
	
		/// <summary>
		/// Raw root feed text, left untouched when its download fails.
		/// </summary>
		private string rootjsonstring;


		/// <summary>
		/// Raw JSON text that populateValues parses. The offline loader sets both strings, and the
		/// online coroutine overwrites each with a download or the bundled fallback.
		/// </summary>
		private string json_gamedata_string;
		private string json_vehicledata_string;
	

	
		void Awake ()
		{
				if (dynamicData == null) {
						DontDestroyOnLoad (gameObject);
						dynamicData = this;
				} else if (dynamicData != this) {
						Destroy (gameObject);
				}
		
		}

		// Use this for initialization
		void Start ()
		{
				// When the flag is already true nothing loads, and the static tables keep the
				// values from the earlier load.
				if (!RALVENIXGameConstants.isLevelDynamicDataLoaded) {
						if (Application.internetReachability != NetworkReachability.NotReachable) {
								// Bundled data is loaded synchronously first, so the tables are
								// usable while the downloads are pending; the coroutine later
								// replaces them.
								LoadValuesOffline();
								StartCoroutine (LoadValuesOnline ());
						} else {

								LoadValuesOffline ();	
						}
				}
		}

		IEnumerator LoadValuesOnline ()
		{
				string root_ulr = RALVENIXGameConstants.dynamicDataLink;
				// The root feed is awaited before the game and vehicle requests are created.
				WWW www = new WWW (root_ulr);
						yield return www;
		
						if (www.error == null) {
								 
								Debug.Log ("Loaded following JSON string" + www.data);
								rootjsonstring = www.data;
						} else {
								Debug.Log ("ERROR: " + www.error);
				  
						}
		

		              // Root JSON from dynamicDataLink, when it downloaded, goes to root_values. Game
		              // and vehicle data come from their own URLs either way.
		              if (rootjsonstring != null)
						root_values = JSON.Parse(rootjsonstring);
				      string gamedata_url = RALVENIXGameConstants.gameDataURL;
					  string vehicle_url = RALVENIXGameConstants.vehicleDataURL;

				     // Both requests start here before either is awaited, so they download in
				     // parallel; the waits below then handle them one at a time.
				     WWW www_gamedata = new WWW (gamedata_url);
				     WWW www_vehicle = new WWW (vehicle_url);

				    yield return www_gamedata;
		

				     if (www_gamedata.error == null) {
								 
						       Debug.Log ("Loaded following JSON string" + www_gamedata.text);
						       json_gamedata_string = www_gamedata.text;
				        }
						 
				        else
				        {	 
						     Debug.Log ("ERROR: " + www_gamedata.error);
						     // On a failed game-data download the bundled CrazyTown_GameData text
						     // stands in, so populateValues still gets text to parse.
						     TextAsset txtAsset_gamedata =(TextAsset)Resources.Load("CrazyTown_GameData",typeof(TextAsset));
					         json_gamedata_string= txtAsset_gamedata.text;
				        } 
				
					yield return www_vehicle;
					if (www_vehicle.error == null) {
					json_vehicledata_string = www_vehicle.text;
				    } else {
					Debug.Log ("ERROR: " + www_vehicle.error);
					// Vehicle data falls back to CrazyTown_VehicleData the same way, whether or
					// not the game data succeeded.
					TextAsset txtAsset_vehicledata =(TextAsset)Resources.Load("CrazyTown_VehicleData",typeof(TextAsset));
					json_vehicledata_string= txtAsset_vehicledata.text;
				}
				
				
				// This second populateValues call overwrites every table set by the offline pass,
				// with downloaded values where they arrived.
				populateValues();
				// Only this path sets the flag that Start checks; an offline-only load leaves it
				// false.
				RALVENIXGameConstants.isLevelDynamicDataLoaded = true;
		} 
		
		void populateValues()
		{
				dynamic_vehicle_Data = JSON.Parse(json_vehicledata_string);
				dynamic_CrazyTown_Data = JSON.Parse(json_gamedata_string);
			
				// Order matters: these two loaders fill CrazyCarName and SedanStarCoins, which
				// loadTargetsCityDriving then reads.
				LoadCrazyTownData ();
				LoadCrazyVehicleData ();
				loadTargetsCityDriving ();
			
		}
		

		/// <summary>
		/// The Academy win pays from these per-level tables (GameManager reads them by level number
		/// minus one): each level's stars are worth the Sedan's star coins, and every star earns a
		/// bonus of half the first star's coins.
		/// </summary>
		void loadTargetsCityDriving ()
		{
				// Worked example: Sedan star coins {100, 200, 300} give four tables of 90 entries
				// filled with 100, 200, 300 and 50. The bonus uses integer division, so a
				// first-star value of 75 would give 37.
				string[] keys = { "academy_star_1", "academy_star_2", "academy_star_3", "academy_bonus" };
				int[] sedan = RALVENIXGameConstants.SedanStarCoins;
				int[] coins = { sedan [0], sedan [1], sedan [2], sedan [0] / 2 };
				for (int k = 0; k < keys.Length; k++) {
					// One entry per level, sized from CrazyCarName, with every entry holding the
					// same value; PlayerPrefsX then stores the table under its key.
					int[] table = new int[GameConstants.CrazyCarName.Length];
					for (int i = 0; i < table.Length; i++)
						table [i] = coins [k];
					PlayerPrefsX.SetIntArray (keys [k], table);
				}
		}

		void loadTargetsLicenseTest ()
		{
		}

		void LoadCrazyTownData ()
		{
				List<string> _loadedCrazyDialogue1 = new List<string> ();
				List<string> _loadedCrazyDialogue2 = new List<string> ();
				List<string> _loadedCrazyDialogue3 = new List<string> ();
				List<string> _loadedCarName = new List<string> ();

				List<string> _loadedCharacterName = new List<string> ();




				// Levels are keys "1" to "90", so each array ends with 90 entries and index 0 is
				// level 1.
				for (int i = 1; i < 91; i++) {
						_loadedCrazyDialogue1.Add (dynamic_CrazyTown_Data [i.ToString ()] ["Dialogue1"]);		
						_loadedCrazyDialogue2.Add (dynamic_CrazyTown_Data [i.ToString ()] ["Dialogue2"]);		
						_loadedCrazyDialogue3.Add (dynamic_CrazyTown_Data [i.ToString ()] ["Dialogue3"]);		
						// A level with no Car gets string.Empty, which keeps CrazyCarName at 90
						// entries aligned with the dialogue arrays.
						if (dynamic_CrazyTown_Data [i.ToString ()] ["Car"] != null) {
								_loadedCarName.Add (dynamic_CrazyTown_Data [i.ToString ()] ["Car"]);
						} else {
								_loadedCarName.Add (string.Empty);
						}
						_loadedCharacterName.Add (dynamic_CrazyTown_Data [i.ToString ()] ["Character"]);		
				}

				// New arrays replace the static ones outright, so the online pass leaves no stale
				// entries from the offline pass.
				GameConstants.CrazyCharacterDialogue1 = _loadedCrazyDialogue1.ToArray ();
				GameConstants.CrazyCharacterDialogue2 = _loadedCrazyDialogue2.ToArray ();
				GameConstants.CrazyCharacterDialogue3 = _loadedCrazyDialogue3.ToArray ();
				GameConstants.CrazyCarName = _loadedCarName.ToArray ();
				GameConstants.CrazyCharacter = _loadedCharacterName.ToArray ();
		}

		void LoadCrazyVehicleData ()
		{

				// Each vehicle has three star-coin values and one average value, all looked up by
				// exact vehicle name in the JSON.
				int[] _sedan = new int[3];
				int[] _taxi = new int[3];
				int[] _copcar = new int[3];
				int[] _fireTruck = new int[3];
				int[] _towTruck = new int[3];
				int[] _dumpTruck = new int[3];
				int[] _duneBuggy = new int[3];
				int[] _ambulance = new int[3];
				int[] _tank = new int[3];
				int[] _swattruck = new int[3];
				int[] _cuteCar = new int[3];
				int[] _monsterTruck = new int[3];
				int[] _bus = new int[3];
				int[] _vintageCar = new int[3];
				int[] _limo = new int[3];

				int _sedan_avg = 0;
				int _taxi_avg = 0;
				int _copcar_avg = 0;
				int _fireTruck_avg = 0;
				int _towTruck_avg = 0;
				int _dumpTruck_avg = 0;
				int _duneBuggy_avg = 0;
				int _ambulance_avg = 0;
				int _tank_avg = 0;
				int _swattruck_avg = 0;
				int _cuteCar_avg = 0;
				int _monsterTruck_avg = 0;
				int _bus_avg = 0;
				int _vintageCar_avg = 0;
				int _limo_avg = 0;

				// JSON keys "1", "2" and "3" map to array indexes 0, 1 and 2; for example Sedan
				// {"1":10,"2":20,"3":30} gives SedanStarCoins {10, 20, 30}.
				for (int i = 0; i < 3; i++) {		
						_sedan [i] = dynamic_vehicle_Data ["Sedan"] [(i + 1).ToString ()].AsInt;
						_taxi [i] = dynamic_vehicle_Data ["Taxi"] [(i + 1).ToString ()].AsInt;
						_copcar [i] = dynamic_vehicle_Data ["CopCar"] [(i + 1).ToString ()].AsInt;
						_fireTruck [i] = dynamic_vehicle_Data ["FireTruck"] [(i + 1).ToString ()].AsInt;
						_towTruck [i] = dynamic_vehicle_Data ["TowTruck"] [(i + 1).ToString ()].AsInt;
						_dumpTruck [i] = dynamic_vehicle_Data ["DumpTruck"] [(i + 1).ToString ()].AsInt;
						_duneBuggy [i] = dynamic_vehicle_Data ["DuneBuggy"] [(i + 1).ToString ()].AsInt;
						_ambulance [i] = dynamic_vehicle_Data ["Ambulance"] [(i + 1).ToString ()].AsInt;
						_tank [i] = dynamic_vehicle_Data ["Tank"] [(i + 1).ToString ()].AsInt;
						_swattruck [i] = dynamic_vehicle_Data ["SwatTruck"] [(i + 1).ToString ()].AsInt;
						_cuteCar [i] = dynamic_vehicle_Data ["CuteCar"] [(i + 1).ToString ()].AsInt;
						_monsterTruck [i] = dynamic_vehicle_Data ["MonsterTruck"] [(i + 1).ToString ()].AsInt;
						_bus [i] = dynamic_vehicle_Data ["Bus"] [(i + 1).ToString ()].AsInt;
						_vintageCar [i] = dynamic_vehicle_Data ["VintageCar"] [(i + 1).ToString ()].AsInt;
						_limo [i] = dynamic_vehicle_Data ["Limo"] [(i + 1).ToString ()].AsInt;
					
				}

				RALVENIXGameConstants.SedanStarCoins = _sedan;
				RALVENIXGameConstants.TaxiStarCoins = _taxi;
				RALVENIXGameConstants.CopCarStarCoins = _copcar;
				RALVENIXGameConstants.FireTruckStarCoins = _fireTruck;
				RALVENIXGameConstants.TowTruckStarCoins = _towTruck;
				RALVENIXGameConstants.DumpTruckStarCoins = _dumpTruck;
				RALVENIXGameConstants.DuneBuggyStarCoins = _duneBuggy;
				RALVENIXGameConstants.AmbulanceStarCoins = _ambulance;
				RALVENIXGameConstants.TankStarCoins = _tank;
				RALVENIXGameConstants.SwatTruckStarCoins = _swattruck;
				RALVENIXGameConstants.CuteCarStarCoins = _cuteCar;
				RALVENIXGameConstants.MonsterTruckStarCoins = _monsterTruck;
				RALVENIXGameConstants.BusStarCoins = _bus;
				RALVENIXGameConstants.VintageStarCoins = _vintageCar;
				RALVENIXGameConstants.LimoStarCoins = _limo;



				// Key "4" in each vehicle entry holds its average coins, read separately from the
				// three star values.
				_sedan_avg = dynamic_vehicle_Data ["Sedan"] ["4"].AsInt; 
				_taxi_avg = dynamic_vehicle_Data ["Taxi"] ["4"].AsInt;
				_copcar_avg = dynamic_vehicle_Data ["CopCar"] ["4"].AsInt;
				_fireTruck_avg = dynamic_vehicle_Data ["FireTruck"] ["4"].AsInt;
				_towTruck_avg = dynamic_vehicle_Data ["TowTruck"] ["4"].AsInt;
				_dumpTruck_avg = dynamic_vehicle_Data ["DumpTruck"] ["4"].AsInt;
				_duneBuggy_avg = dynamic_vehicle_Data ["DuneBuggy"] ["4"].AsInt;
				_ambulance_avg = dynamic_vehicle_Data ["Ambulance"] ["4"].AsInt;
				_tank_avg = dynamic_vehicle_Data ["Tank"] ["4"].AsInt;
				_swattruck_avg = dynamic_vehicle_Data ["SwatTruck"] ["4"].AsInt;
				_cuteCar_avg = dynamic_vehicle_Data ["CuteCar"] ["4"].AsInt;
				_monsterTruck_avg = dynamic_vehicle_Data ["MonsterTruck"] ["4"].AsInt;
				_bus_avg = dynamic_vehicle_Data ["Bus"] ["4"].AsInt;
				_vintageCar_avg = dynamic_vehicle_Data ["VintageCar"] ["4"].AsInt;
				_limo_avg = dynamic_vehicle_Data ["Limo"] ["4"].AsInt;


				
				RALVENIXGameConstants.SedanAverageCoins = _sedan_avg;
				RALVENIXGameConstants.TaxiAverageCoins = _taxi_avg;
				RALVENIXGameConstants.CopAverageCoins = _copcar_avg;
				RALVENIXGameConstants.FireAverageCoins = _fireTruck_avg;
				RALVENIXGameConstants.TowAverageCoins = _towTruck_avg;
				RALVENIXGameConstants.DumpAverageCoins = _dumpTruck_avg;
				RALVENIXGameConstants.DuneAverageCoins = _duneBuggy_avg;
				RALVENIXGameConstants.AmbulanceAverageCoins = _ambulance_avg;
				RALVENIXGameConstants.TankAverageCoins = _tank_avg;
				RALVENIXGameConstants.SwatAverageCoins = _swattruck_avg;
				RALVENIXGameConstants.CuteAverageCoins = _cuteCar_avg;
				RALVENIXGameConstants.MonsterAverageCoins = _monsterTruck_avg;
				RALVENIXGameConstants.BusAverageCoins = _bus_avg;
				RALVENIXGameConstants.VintageAverageCoins = _vintageCar_avg;
				RALVENIXGameConstants.LimoAverageCoins = _limo_avg;



		}

		/// <summary>
		/// Reads both bundled TextAssets and populates from them; it neither downloads nor sets the
		/// loaded flag.
		/// </summary>
		void LoadValuesOffline()
		{
			TextAsset txtAsset_gamedata =(TextAsset)Resources.Load("CrazyTown_GameData",typeof(TextAsset));
			json_gamedata_string= txtAsset_gamedata.text;

			TextAsset txtAsset_vehicledata =(TextAsset)Resources.Load("CrazyTown_VehicleData",typeof(TextAsset));
			json_vehicledata_string= txtAsset_vehicledata.text;

			populateValues();
		}

		// Update is called once per frame
		void Update ()
		{
		}
}
