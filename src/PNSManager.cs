using UnityEngine;
using Prime31;

using Firebase.Analytics;

/// <summary>
/// Push notification helper class. This class is used to initiate PNS related code and is accessed across the game.
/// </summary>
public class PNSManager : MonoBehaviour
{
	/// <summary>
	/// Instance of the PNSManager. Use this to access from anywhere
	/// </summary>
	public static PNSManager instance;

    /// <summary>
    /// PNS script object (the Android one: this build registers through Google Cloud Messaging).
    /// </summary>
	public G2WPNSAndroid pnsScript;

    /// <summary>
    /// Awake this instance.
    /// </summary>
	void Awake()
    {
        // The first instance survives scene loads; any later copy is destroyed, so one PNS script
        // stays active.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
			
			//Activate the pns script only if PNSActivated = 1 is set in playerprefs
			if (PNSActivated == 1)
			{
				EnablePNSScript ();
			}

        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
		
    }

    /// <summary>
    /// Enables the PNS script.
    /// </summary>
    public void EnablePNSScript()
	{
		
		pnsScript.enabled = true;
		// Persisting the flag makes every later launch re-enable the script in Awake without
		// asking again.
		PNSManager.PNSActivated = 1;
	}

    public static int PNSActivated
    {
        get { return PlayerPrefs.GetInt("PNSActivated", 0); }
        set
        {
            PlayerPrefs.SetInt("PNSActivated", value);
            // Save writes to disk at once, so the flag survives a crash or kill.
            PlayerPrefs.Save();
        }
    }
}
