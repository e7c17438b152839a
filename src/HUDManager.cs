using System;

/// <summary>
/// Holds the event that shows the HUD once the camera intro ends (CarCameras.EnableHUD invokes
/// it). A plain delegate, not an event, so it can be invoked from outside; UIManager.Awake sets it.
/// </summary>
public class HUDManager
{
	public static Action hudElementsShowEvent = delegate { };
}
