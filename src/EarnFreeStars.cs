/*
 * Drives an offers screen that runs as the "Offers" scene. Escape unloads that scene and clears
 * UIManager.IsEscapePause. ShowThankYou fills a popup with an earned star count. ShowAd credits
 * stars and keeps a persistent count of ads watched.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EarnFreeStars : MonoBehaviour
{
    public GameObject congratsPopUp;
    public Text starsText;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Invoke looks up CloseOffers by name, so renaming that method breaks the Escape path.
            // The 0.5 second delay means several Escape presses can queue several closes.
            Invoke("CloseOffers", 0.5f);
        }
    }
    public void CloseOffers()
    {
        SceneManager.UnloadScene("Offers");
        UIManager.IsEscapePause = false;
    }
    public void ShowOffers()
    {
        string[] buttons = new string[] { "OK" };
        Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
    }
    public void CloseThankYouPopUp()
    {
        congratsPopUp.SetActive(false);
    }
    public void ShowThankYou(int stars)
    {
        congratsPopUp.SetActive(true);
        starsText.text = "You have earned " + stars.ToString() + " stars!";
    }

    public void ShowAd()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, three stars are credited before and regardless of the connection check.
            // The star display refreshes only when a UIManager instance exists.
            GameConstants.collectedStars += 3;
            if(UIManager.ui != null)
            {
                UIManager.ui.UpdateStars();
            }
        }

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Dictionary<string, string> eventProperty = new Dictionary<string, string>();
            // Each increment reads PlayerPrefs and the setter saves straight away, so a stored 4
            // becomes 5 on disk even if the app closes right after.
            numOfAdsWatched += 1;
            eventProperty.Add("Property", numOfAdsWatched.ToString());
        }
        else
        {
            string[] buttons = new string[] { "OK" };
            Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
        }
    }

    public int numOfAdsWatched
    {
        get { return PlayerPrefs.GetInt("numOfAdsWatched", 0); }
        set { PlayerPrefs.SetInt("numOfAdsWatched", value); PlayerPrefs.Save(); }
    }
}
