/*
 * Collects player feedback with an optional age group and gender and posts it to a server. Start
 * fills the two dropdowns so their indices line up with GetAge and GetGender. Update keeps the
 * submit button enabled only while the feedback text has a non-space character. On submit,
 * feedback checks connectivity, sendfeedback builds a form and starts the startupdating coroutine,
 * and the panel hides itself. The static feedbackScript field gives other scripts the instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FeedbackScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance and is null until some
    /// instance has run Awake.
    /// </summary>
    public static FeedbackScript feedbackScript;
    public InputField feedbackText;
    public InputField emailText;
    public Button submitButton;
    public Text SubmitButtonText;
    /// <summary>
    /// Recomputed from scratch every frame in Update, so it carries nothing over between frames.
    /// </summary>
    bool hasOneKey;
    public Dropdown age;
    public Dropdown gender;

    /// <summary>
    /// Endpoint that sendfeedback posts the form to.
    /// </summary>
    string uploadurl = "http://s01.feedback-service.example/feedback/submit";


    void Awake()
    {
        feedbackScript = this;
        print("good here");
    }

    void Start()
    {
        GAHelper.LogEvent("feedback", "open", 1);
        // The button starts disabled, with it and its label dimmed to 0.25 alpha, the same state
        // Update produces for empty text.
        submitButton.interactable = false;
        print("age " + age.value);
        gender.ClearOptions();
        submitButton.GetComponent<Image>().color = new Color(1, 1, 1, 0.25f);
        SubmitButtonText.GetComponent<Text>().color = new Color(0, 0, 0, 0.25f);

        // Gender options end up as index 0 "<CHOOSE>", 1 "Girl", 2 "Boy", and GetGender relies on
        // that order.
        List<Dropdown.OptionData> genders = new List<Dropdown.OptionData>();
        Dropdown.OptionData dataBoy = new Dropdown.OptionData();
        dataBoy.text = "Boy";
        Dropdown.OptionData dataGirl = new Dropdown.OptionData();
        dataGirl.text = "Girl";
        // This same placeholder object becomes index 0 of both dropdowns, which GetAge and
        // GetGender report as no choice.
        Dropdown.OptionData dataDefault = new Dropdown.OptionData();
        dataDefault.text = "<CHOOSE>";
        gender.transform.GetChild(0).GetComponent<Text>().text = "I am a";


        genders.Add(dataDefault);
        genders.Add(dataGirl);
        genders.Add(dataBoy);
        gender.value = 0;
        gender.AddOptions(genders);
        // Makes the caption show the option at value 0 now that the options exist.
        gender.RefreshShownValue();


        age.ClearOptions();
        List<Dropdown.OptionData> ages = new List<Dropdown.OptionData>();
        Dropdown.OptionData dataBelow13 = new Dropdown.OptionData();
        dataBelow13.text = "Below 13";
        Dropdown.OptionData data13to16 = new Dropdown.OptionData();
        data13to16.text = "13 - 16";
        Dropdown.OptionData data17to20 = new Dropdown.OptionData();
        data17to20.text = "17 - 20";
        Dropdown.OptionData dataother = new Dropdown.OptionData();
        dataother.text = "Above 21";
        age.transform.GetChild(0).GetComponent<Text>().text = "My age group is";

        // Age options are the placeholder at 0, then indices 1 to 4 in ascending age, matching the
        // branches of GetAge.
        ages.Add(dataDefault);
        ages.Add(dataBelow13);
        ages.Add(data13to16);
        ages.Add(data17to20);
        ages.Add(dataother);
        age.value = 0;
        age.AddOptions(ages);
        age.RefreshShownValue();
    }
    void OnDisable()
    {

    }

    void OnEnable()
    {

    }


    /// <summary>
    /// Submits only when the device reports some network reachability. Otherwise only a
    /// no-connection alert is shown and the panel stays open.
    /// </summary>
    public void feedback()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // sendfeedback copies the dropdown codes into the form here, before the reset below,
            // so setting them back to 0 does not change what is sent.
            sendfeedback(feedbackText.text, RALVENIXGameConstants.game_Id);
            GAHelper.LogEvent("feedback", "submit", 1);
            gameObject.SetActive(false);
            if (SceneManager.GetActiveScene().name == "InterimScreen")
            {
                // In the InterimScreen scene, the car camera is turned back on when the panel
                // closes.
                InterimScreen.instance.carCamera.SetActive(true);
            }
            UIManager.ui.HideFeedbackPanel();
            age.value = 0;
            gender.value = 0;
            string[] buttons = new string[] { "OK" };
            // This alert appears without waiting for the server reply; startupdating only logs the
            // result of the request.
            Prime31.EtceteraAndroid.showAlert("SUCCESS", "YOUR FEEDBACK IS SUCCESSFULLY SUBMITTED.", "OK");
        }
        else
        {
            Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
        }
    }

    void Update()
    {
        // Keys A and F print the current age and gender codes to the console.
        if (Input.GetKeyDown(KeyCode.A))
        {
            print(GetAge());
        }

        if (Input.GetKeyDown(KeyCode.F))
        {

            print(GetGender());
        }

        

        // The submit state is re-derived every frame and needs at least one character other than a
        // plain space. For example, "   " disables the button while " a" enables it. A tab or
        // newline also counts as content.
        hasOneKey = false;
        char[] charArray = feedbackText.text.ToCharArray();
        if (feedbackText.text != null)
        {
            submitButton.interactable = true;
            submitButton.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            SubmitButtonText.GetComponent<Text>().color = new Color(0, 0, 0, 1);

            foreach (char c in charArray)
            {
                if (c != ' ')
                {
                    hasOneKey = true;

                }
            }
        }
        else
        {
            submitButton.interactable = true;
            submitButton.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            SubmitButtonText.GetComponent<Text>().color = new Color(0, 0, 0, 1);
        }

        // Enabled means full opacity on the button and its label; disabled dims both to 0.25
        // alpha.
        if (hasOneKey)
        {
            submitButton.interactable = true;
            submitButton.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            SubmitButtonText.GetComponent<Text>().color = new Color(0, 0, 0, 1);
        }
        else
        {
            submitButton.interactable = false;
            submitButton.GetComponent<Image>().color = new Color(1, 1, 1, 0.25f);
            SubmitButtonText.GetComponent<Text>().color = new Color(0, 0, 0, 0.25f);
        }
    }

    /// <summary>
    /// Maps the age dropdown index to the code sent to the server. Index 0 (the placeholder) and
    /// any index above 4 give "NONE".
    /// </summary>
    string GetAge()
    {
        if (age.value == 1)
        {
            return "Below13";
        }
        else if (age.value == 2)
        {
            return "13-16";
        }
        else if (age.value == 3)
        {
            return "17-20";
        }
        else if (age.value == 4)
        {
            return "Above21";
        }
        else
        {
            return "NONE";
        }
    }
    /// <summary>
    /// Index 1 is "Girl" and 2 is "Boy" in the options Start builds. Any other index, including the
    /// placeholder, gives "X".
    /// </summary>
    string GetGender()
    {
        if (gender.value == 1)
        {
            return "F";
        }
        else if (gender.value == 2)
        {
            return "M";
        }
        else
        {
            return "X";
        }
    }

    /// <summary>
    /// Builds a POST form from the feedback text, the game id, the current dropdown codes and the
    /// raw SystemInfo.deviceModel. The request starts when the WWW is created; the coroutine only
    /// waits for it to finish.
    /// </summary>
    public void sendfeedback(string feedback, string gameid)
    {
        WWWForm form = new WWWForm();
        form.AddField("game_id", gameid);
        form.AddField("feedback", feedback);
        form.AddField("age_group", GetAge());
        form.AddField("gender", GetGender());
        form.AddField("v", "1.0");
        form.AddField("device", SystemInfo.deviceModel);
        WWW www = new WWW(uploadurl, form);

        StartCoroutine(startupdating(www));

    }

    /// <summary>
    /// Turns SystemInfo.deviceModel into a readable name by exact, case-sensitive comparison from
    /// top to bottom. The first matching branch wins, and any model not listed returns "unknown".
    /// </summary>
    public string GetSimplifiedDeviceName()
    {
        if (SystemInfo.deviceModel == "iPad1,1")
        {
            return "ipad 1";
        }
        else if ((SystemInfo.deviceModel == "iPad2,3") || (SystemInfo.deviceModel == "iPad2,1") || (SystemInfo.deviceModel == "iPad2,2") || (SystemInfo.deviceModel == "iPad2,4"))
        {
            return "ipad 2";
        }
        else if ((SystemInfo.deviceModel == "iPad3,1") || (SystemInfo.deviceModel == "iPad3,2") || (SystemInfo.deviceModel == "iPad3,3"))
        {
            return "ipad 3";
        }
        else if ((SystemInfo.deviceModel == "iPad3,4") || (SystemInfo.deviceModel == "iPad3,5") || (SystemInfo.deviceModel == "iPad3,6"))
        {
            return "ipad 4";
        }
        else if ((SystemInfo.deviceModel == "iPad4,1") || (SystemInfo.deviceModel == "iPad4,2") || (SystemInfo.deviceModel == "iPad4,3"))
        {
            return "ipad air";
        }
        else if ((SystemInfo.deviceModel == "iPad5,3") || (SystemInfo.deviceModel == "iPad5,4"))
        {
            return "ipad air 2";
        }
        else if ((SystemInfo.deviceModel == "iPad6,7") || (SystemInfo.deviceModel == "iPad6,8"))
        {
            return "ipad pro 12.9inch";
        }
        else if ((SystemInfo.deviceModel == "iPad6,3") || (SystemInfo.deviceModel == "iPad6,4"))
        {
            return "ipad pro 9.7inch";
        }
        else if ((SystemInfo.deviceModel == "iPad2,5") || (SystemInfo.deviceModel == "iPad2,6") || (SystemInfo.deviceModel == "iPad2,7"))
        {
            return "ipad mini";
        }
        else if ((SystemInfo.deviceModel == "iPad4,4") || (SystemInfo.deviceModel == "iPad4,5") || (SystemInfo.deviceModel == "iPad4,6"))
        {
            return "ipad mini 2";
        }
        else if ((SystemInfo.deviceModel == "iPad4,7") || (SystemInfo.deviceModel == "iPad4,8") || (SystemInfo.deviceModel == "iPad4,9"))
        {
            return "ipad mini 3";
        }
        else if ((SystemInfo.deviceModel == "iPad5,1") || (SystemInfo.deviceModel == "iPad5,2"))
        {
            return "ipad mini 4";
        }
        else if (SystemInfo.deviceModel == "iPhone1,1")
        {
            return "iphone";
        }
        else if (SystemInfo.deviceModel == "iPhone1,2")
        {
            return "iphone 3g";
        }
        else if (SystemInfo.deviceModel == "iPhone2,1")
        {
            return "iphone 3gs";
        }
        else if ((SystemInfo.deviceModel == "iPhone3,1") || (SystemInfo.deviceModel == "iPhone3,2") || (SystemInfo.deviceModel == "iPhone3,3"))
        {
            return "iphone 4";
        }
        else if (SystemInfo.deviceModel == "iPhone4,1")
        {
            return "iphone 4s";
        }
        else if ((SystemInfo.deviceModel == "iPhone5,1") || (SystemInfo.deviceModel == "iPhone5,2"))
        {
            return "iphone 5";
        }
        else if ((SystemInfo.deviceModel == "iPhone5,3") || (SystemInfo.deviceModel == "iPhone5,4"))
        {
            return "iphone 5c";
        }
        else if ((SystemInfo.deviceModel == "iPhone6,1") || (SystemInfo.deviceModel == "iPhone6,2"))
        {
            return "iphone 5s";
        }
        else if (SystemInfo.deviceModel == "iPhone7,2")
        {
            return "iphone 6";
        }
        else if (SystemInfo.deviceModel == "iPhone7,1")
        {
            return "iphone 6 plus";
        }
        else if (SystemInfo.deviceModel == "iPhone8,1")
        {
            return "iphone 6s";
        }
        else if (SystemInfo.deviceModel == "iPhone8,2")
        {
            return "iphone 6s plus";
        }
        else if (SystemInfo.deviceModel == "iPhone8,4")
        {
            return "iphone se";
        }
        else if (SystemInfo.deviceModel == "iPod1,1")
        {
            return "ipod touch";
        }
        else if (SystemInfo.deviceModel == "iPod2,1")
        {
            return "ipod touch 2g";
        }
        else if (SystemInfo.deviceModel == "iPod3,1")
        {
            return "ipod touch 3g";
        }
        else if (SystemInfo.deviceModel == "iPod1,1")
        {
            return "ipod touch";
        }
        else if (SystemInfo.deviceModel == "iPod4,1")
        {
            return "ipod touch 4g";
        }
        else if (SystemInfo.deviceModel == "iPod5,1")
        {
            return "ipod touch 5g";
        }
        else if (SystemInfo.deviceModel == "iPod7,1")
        {
            return "ipod touch 6g";
        }
        else
            return "unknown";
    }

    /// <summary>
    /// Yields until the request completes and logs either the response body or the error. It then
    /// clears the feedback text in both cases, so the next Update disables the submit button.
    /// </summary>
    IEnumerator startupdating(WWW www)
    {
        yield return www;
        if (www.error == null)
        {

            Debug.Log("WWW Ok!: " + www.data);
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
        feedbackText.text = string.Empty;
    }

    /// <summary>
    /// Dismisses the panel without sending: it restores the car camera in InterimScreen,
    /// deactivates this object and logs a "later" event. Unlike feedback, it neither calls
    /// UIManager nor resets the dropdowns.
    /// </summary>
    public void HideFeedBackPanel()
    {
        if (SceneManager.GetActiveScene().name == "InterimScreen")
        {
            InterimScreen.instance.carCamera.SetActive(true);
        }
        gameObject.SetActive(false);
        GAHelper.LogEvent("feedback", "later", 1);
    }
}
