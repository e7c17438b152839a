// Stand-in for Niobium Studios' Daily Rewards asset (DailyRewardsInterface, with the project's added static interimScreenCameraEvent): its canvas offers the day's prize from the remote table (PlayerPrefsX "DailyRewards"); a claim pays it into the game's coin balance once a calendar day and moves "currentDay" on; closing hides the canvas and raises interimScreenCameraEvent.
using System;
using System.Globalization;
using Prime31;
using UnityEngine;
using UnityEngine.Events;

namespace NiobiumStudios
{
	public class DailyRewardsInterface : MonoBehaviour
	{
		public static UnityEvent interimScreenCameraEvent = new UnityEvent();
		public Canvas canvas;

		const string LastRewardTimeKey = "LastRewardTime";

		/// <summary>True when no prize was claimed today and the table has one for the next day.</summary>
		public bool readyToClaim
		{
			get
			{
				int day = PlayerPrefs.GetInt("currentDay");
				return PlayerPrefs.GetString(LastRewardTimeKey) != DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
					&& day < PlayerPrefsX.GetStringArray("DailyRewards").Length;
			}
		}

		/// <summary>The claim button: pays the prize of the next day ("currentDay" counts the days claimed).</summary>
		public void OnClaimClick()
		{
			if (!readyToClaim)
				return;
			int day = PlayerPrefs.GetInt("currentDay");
			int coins;
			int.TryParse(PlayerPrefsX.GetStringArray("DailyRewards")[day], out coins);
			P31Prefs.setInt("CoinBalance", P31Prefs.getInt("CoinBalance") + coins);
			PlayerPrefs.SetInt("currentDay", day + 1);
			PlayerPrefs.SetString(LastRewardTimeKey, DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			PlayerPrefs.Save();
			Engine.Output("[DailyRewards] day " + (day + 1) + " claimed: " + coins + " coins");
		}

		/// <summary>The close button.</summary>
		public void OnCloseClick()
		{
			canvas.gameObject.SetActive(false);
			interimScreenCameraEvent.Invoke();
		}
	}
}
