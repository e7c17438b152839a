using UnityEngine;

/// <summary>
/// Marks the "stars required" label that RateUsButton hides.
/// </summary>
public class StarsRequired : MonoBehaviour
{
}
