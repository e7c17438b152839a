/*
 * Sends Firebase Analytics events and batches parameters for repeated categories. The
 * three-argument LogEvent overloads share currentEvent and listOfParams, and a call with the same
 * category adds a parameter. The first call with a different category sends the gathered list
 * under the previous category, then starts a new list. The last batch is therefore sent only when
 * another category arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using Firebase.Analytics;

public class GAHelper
{
    static string currentEvent = string.Empty;
    /// <summary>
    /// Holds action/label pairs for currentEvent, and both the string and int overloads add to this
    /// one list.
    /// </summary>
    static List<Parameter> listOfParams = new List<Parameter>();
    public static void StartSession()
    {
    }
    public static void UserProperty(string name, string property)
    {
        FirebaseAnalytics.SetUserProperty(name, property);
    }
    public static void LogEvent()
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
    }

    public static void LogEvent(string eventCategory)
    {
        Debug.Log("Firebase Log NO Paras");
        FirebaseAnalytics.LogEvent(eventCategory);
    }
    public static void LogEvent(string eventCategory, string eventAction, string eventLabel)
    {
        Debug.Log("Firebase Event : " + eventCategory + " Action " + eventAction + " Label " + eventLabel);  
        // Example: ("Shop","buy","coins") then ("Shop","view","gems") gather two parameters. A
        // following ("Menu","open","x") sends one Shop event with both and leaves Menu holding
        // one.
        if (currentEvent == string.Empty || currentEvent == eventCategory)
        {
            currentEvent = eventCategory;
            listOfParams.Add(new Parameter(eventAction, eventLabel));
            Debug.Log("Firebase Build List");
        }
        else
        {
            Debug.Log("Firebase Send List " + listOfParams);
            FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());
            currentEvent = eventCategory;
            listOfParams.Clear();
            listOfParams.Add(new Parameter(eventAction, eventLabel));
        }
    }
    public static void LogEvent(string eventCategory, string eventAction, int eventLabel)
    {
        Debug.Log("Firebase Event : " + eventCategory + " Action " + eventAction + " Label " + eventLabel);
        if (currentEvent == string.Empty || currentEvent == eventCategory)
        {
            currentEvent = eventCategory;
            // The int label is widened to long so the numeric Parameter constructor is used.
            listOfParams.Add(new Parameter(eventAction, (long)eventLabel));
            Debug.Log("Firebase Build List");
        }
        else
        {
            Debug.Log("Firebase Send List " + listOfParams);
            FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());
            currentEvent = eventCategory;
            listOfParams.Clear();
            listOfParams.Add(new Parameter(eventAction, (long)eventLabel));
        }
    }
    public static void LogScreen(string screenTitle)
    {
    }

    public static void LogRichEvent(string eventName, params string[] properties)
    {
    }
    public static void LogTiming(string timingCategory, long timing, string name, string label)
    {
    }

}
