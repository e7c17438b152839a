using UnityEngine;
/// <summary>
/// Empty component. The share panel is toggled by Settings.ShowSharePanel.
/// </summary>
public class SharePanel : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
