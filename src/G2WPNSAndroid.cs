/*
 * Registers the device for Google Cloud Messaging through the Prime31 plugin, reports the
 * registration ID to a push server, and opens a URL carried by an incoming notification. Start
 * asks the plugin to register. The manager events, subscribed while the component is enabled,
 * drive the rest. A successful registration builds a query string into regURL and starts a
 * coroutine that sends it, and a notification arrives as a dictionary. regURL is the only state
 * shared between the registration handler and that coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class G2WPNSAndroid : MonoBehaviour
{
    private string regURL;

    private const string host = "pns.example/android_devices/add";
    private const string pnsEnvironment = "production";
    private const string pnsAppVersion = "1.0";
    private string pnsID = RALVENIXGameConstants.PNSID;
    private string message = string.Empty;
    // Use this for initialization
    void Start()
    {
        Prime31.GoogleCloudMessaging.checkForNotifications();
        Prime31.GoogleCloudMessaging.register("YOUR_GCM_SENDER_ID");
    }
    private void OnEnable()
    {
        Prime31.GoogleCloudMessagingManager.registrationSucceededEvent += onRegistrationReceived;
        Prime31.GoogleCloudMessagingManager.notificationReceivedEvent += onNotificationReceived;
        Prime31.GoogleCloudMessagingManager.registrationFailedEvent += onRegFailed;

    }

    private void OnDisable()
    {
        Prime31.GoogleCloudMessagingManager.notificationReceivedEvent -= onNotificationReceived;
        Prime31.GoogleCloudMessagingManager.registrationSucceededEvent -= onRegistrationReceived;
        Prime31.GoogleCloudMessagingManager.registrationFailedEvent -= onRegFailed;
    }
    void OnApplicationFocus(bool focus)
    {
        // On losing focus each handler is removed and then added again, so repeated focus changes
        // do not keep stacking extra subscriptions.
        if (!focus)
        {
            Prime31.GoogleCloudMessagingManager.registrationSucceededEvent -= onRegistrationReceived;
            Prime31.GoogleCloudMessagingManager.registrationSucceededEvent += onRegistrationReceived;
            Prime31.GoogleCloudMessagingManager.notificationReceivedEvent -= onNotificationReceived;
            Prime31.GoogleCloudMessagingManager.notificationReceivedEvent += onNotificationReceived;
            Prime31.GoogleCloudMessagingManager.registrationFailedEvent -= onRegFailed;
            Prime31.GoogleCloudMessagingManager.registrationFailedEvent += onRegFailed;
            Debug.Log("On App Focus PNS");
        }
    }
    private void onNotificationReceived(Dictionary<string, object> jsonDict)
    {
        Debug.Log("JSONDict: " + jsonDict);
        // The payload must hold badge, message and open_url keys, and int.Parse throws if badge is
        // not an integer string.
        int badgeCounter = int.Parse(jsonDict["badge"].ToString());
        message = jsonDict["message"].ToString();
        string urlToOpen = jsonDict["open_url"].ToString();
        Debug.Log("Badge: " + badgeCounter + " URL: " + urlToOpen);
        // The shared flag is set before the URL opens, so while it stays true no later
        // notification opens a URL.
        if (!string.IsNullOrEmpty(urlToOpen) && !RALVENIXGameConstants.isPNSURLOpened)
        {
            RALVENIXGameConstants.isPNSURLOpened = true;
            Application.OpenURL(urlToOpen);
        }
        badgeCounter = 0;
        urlToOpen = string.Empty;
    }
    private void onRegistrationReceived(string regID)
    {
        Debug.Log("Registration Recieved " + regID);
        StringBuilder query = new StringBuilder();
        // Each value is URL-escaped, and the result starts with '?' so it can be appended straight
        // after the host.
        query.AppendFormat("?registration_id={0}", WWW.EscapeURL(regID));
        query.AppendFormat("&app_id={0}", WWW.EscapeURL(pnsID));
        query.AppendFormat("&app_version={0}", WWW.EscapeURL(pnsAppVersion));
        query.AppendFormat("&apns_env={0}", WWW.EscapeURL(pnsEnvironment));

        regURL = query.ToString();
        StartCoroutine(RegDeviceForPush());
    }
    private void onRegFailed(string error)
    {
        Debug.Log("Register Failed: " + error);
    }

    IEnumerator RegDeviceForPush()
    {
        // Passing a body makes this a POST. The same query string goes both into the URL and, as
        // UTF-8 bytes, into the body.
        WWW pnsReq = new WWW("https://" + host + regURL, System.Text.Encoding.UTF8.GetBytes(regURL));

        yield return pnsReq;
        Debug.Log("Credentials: " + regURL + " ");
    }
}
