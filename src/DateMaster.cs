using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Keeps the date of the last play and tells how many days have passed since it. The date stored
/// by the previous run is read once at launch, then today is stored for the next run.
/// </summary>
public class DateMaster : MonoBehaviour
{
	public static DateMaster instance;

	const string LastPlayDateKey = "LastPlayDate";
	const string DateFormat = "yyyy-MM-dd";

	DateTime lastPlayDate;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

		// A first launch has no stored date: it counts as played today.
		if (!DateTime.TryParseExact(PlayerPrefs.GetString(LastPlayDateKey), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out lastPlayDate))
			lastPlayDate = DateTime.Today;
		PlayerPrefs.SetString(LastPlayDateKey, DateTime.Today.ToString(DateFormat, CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Whole calendar days between the last play and today: 0 the same day, 1 the next day.
	/// </summary>
	public double returnDays()
	{
		return (DateTime.Today - lastPlayDate).Days;
	}
}
