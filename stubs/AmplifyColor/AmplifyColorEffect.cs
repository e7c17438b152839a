// Stand-in for Amplify Color's AmplifyColorEffect camera post effect: keeps its settings, draws nothing.
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
	public float BlendAmount;
	public Texture LutTexture;
	public Texture LutBlendTexture;
	public bool UseDepthMask;
}
