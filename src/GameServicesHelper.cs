/*
 * Wraps Prime31 Google Play Games calls for sign-in, sign-out, achievements and leaderboards, and
 * shows Android alerts when offline. SignIn subscribes the authentication handlers and records in
 * shouldShowAchievement whether achievements should open after success. Offline alerts route their
 * button text to SignInHandler or SignOutHandler. Both unsubscribe before acting, so each alert is
 * handled once, and Retry calls the original method again.
 */
using UnityEngine;
using Prime31;
using System;

public class GameServicesHelper : MonoBehaviour
{
	static bool shouldShowAchievement = false;
	public static void authenticate()
	{
		PlayGameServices.authenticate();
	}
	
	public static bool isAuthenticated()
	{
		return PlayGameServices.isSignedIn();
	}

	public static void SignIn(bool achSignal=false,bool trigFlurry=true, string flurryProp=null)
	{
        Debug.Log("GPGS SignIN");
        if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			// Removing before adding keeps a single subscription of each handler across repeated
			// sign-in calls.
			GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
			GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
			GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
			GPGManager.authenticationFailedEvent += authenticationFailedEvent;
			shouldShowAchievement = achSignal;
			if(! PlayGameServices.isSignedIn())
			{
				PlayGameServices.authenticate();
			}
		}
		else
		{
			EtceteraAndroidManager.alertButtonClickedEvent += SignInHandler;
			EtceteraAndroid.showAlert("Google+ sign in", "Unable to Connect to the Internet", "OK!", "Retry");
		}
	}

	private static void SignInHandler(string text)
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= SignInHandler;
		
		if( text == "OK!")
		{
			
		}
		else if( text == "Retry")
		{
			if(shouldShowAchievement)
			{
				// Retry passes the stored achievement flag, and the other two parameters fall back
				// to their defaults.
				SignIn(true);
			}
			else
			{
				SignIn(false);
			}
		}
		else if( text == "Update Now")
		{
			// Reached from the update alert shown on SERVICE_VERSION_UPDATE_REQUIRED, and opens
			// the Play Store page for Google Play services.
			Application.OpenURL("market://details?id=com.google.android.gms");
		}
	}
	
	private static void SignOutHandler(string text)
	{
		shouldShowAchievement = false;
		EtceteraAndroidManager.alertButtonClickedEvent -= SignOutHandler;
		
		if( text == "OK!")
		{
			
		}
		else if( text == "Retry")
		{
			SignOut();
		}
	}
	
	public static void SignOut()
	{
        Debug.Log("SignOut");
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            PlayGameServices.signOut();
            Debug.Log("SignOut");
        } else {
            EtceteraAndroidManager.alertButtonClickedEvent += SignOutHandler;
            EtceteraAndroid.showAlert("Google+ sign in", "Unable to Connect to the Internet", "OK!", "Retry");
        }
	}
    
    
    static void authenticationSucceededEvent( string param )
	{
        Debug.Log("Auth Succeeds GameServiceHelper Class");
        Debug.Log( "authenticationSucceededEvent: " + param );
		// The flag is cleared first, so the achievements screen opens at most once per requesting
		// sign-in.
		if(shouldShowAchievement)
		{
			shouldShowAchievement = false;
			showAchievements();
		}
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
	}
    static void authenticationFailedEvent( string error )
	{
        Debug.Log("Auth Fails GameServiceHelper Class");
        Debug.Log( "authenticationFailedEvent: " + error );
		if(error == "Canceled") {
            Debug.Log("Canceled by User");
            // A user cancel is recorded in PlayerPrefs under StopAutoSignIn.
            PlayerPrefs.SetInt("StopAutoSignIn", 1);
        }
        // Only the failure handler is removed here, and the success handler stays subscribed.
        GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		if(error.Contains("SERVICE_VERSION_UPDATE_REQUIRED"))
		{
			EtceteraAndroidManager.alertButtonClickedEvent += SignInHandler;
			EtceteraAndroid.showAlert("Update Google Play Services", "Unfortunately your Google Play Services App is not updated. Please update it with the latest version and restart the game.", "Update Now");
		}
	}
	
	public static void UnlockAchievements(string id)
	{
		// A PlayerPrefs key named after the achievement ID marks it as already sent, so each ID is
		// unlocked at most once per device. While signed out nothing is recorded, and a later call
		// can still unlock it.
		if(!PlayerPrefs.HasKey(id) && PlayGameServices.isSignedIn())
		{
			PlayGameServices.unlockAchievement(id, true);
			
			PlayerPrefs.SetInt(id, 1);
			PlayerPrefs.Save();
		}
	}
	
	public static void showAchievements()
	{
		if(PlayGameServices.isSignedIn())
		{
			PlayGameServices.showAchievements();
		}
	}
	
	public static void showLeaderboard(string id)
	{
		if(PlayGameServices.isSignedIn())
		{
			PlayGameServices.showLeaderboard(id);
		}
	}
}
