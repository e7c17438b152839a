using UnityEngine;

/// <summary>
/// One vehicle of the garage list (CarProperties.Cars), filled in the inspector.
/// </summary>
[System.Serializable]
public class _CarProperties
{
	/// <summary>
	/// Prefab name under Resources/CarsPrefab; also the suffix of the "CarIsUnlock_" key.
	/// </summary>
	public string _CarName;
	/// <summary>
	/// 1-based position in the garage.
	/// </summary>
	public int _CarNumbInGarage;
	public int CoinValue;
	public bool _IsCarUnlocked;
	public bool _UnlockByCoin;
	public bool _UnlockByIAP;
	public bool _UnlockByLevel;
	public string _IAP_id;
	/// <summary>
	/// Health bars shown in the garage, 0 to 6.
	/// </summary>
	public int _Health;
	public int _Speed;
	/// <summary>
	/// The four colours offered for the car.
	/// </summary>
	public Color[] _PalleteColor = new Color[4];
}
