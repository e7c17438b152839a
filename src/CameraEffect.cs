/*
 * Configures the AmplifyColorEffect on the same GameObject once at start. It assigns the two
 * inspector-set LUT textures, blends them at a fixed 0.4 and turns the depth mask off.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour
{
    public AmplifyColorEffect colorEffect;
    public Texture2D lutTexture;
    public Texture2D blendTexture;

    
    void Start()
    {
        colorEffect = this.gameObject.GetComponent<AmplifyColorEffect>();
        colorEffect.BlendAmount = 0.4f;
        colorEffect.LutTexture = lutTexture;
        colorEffect.LutBlendTexture = blendTexture;
        colorEffect.UseDepthMask = false;
    }



    void Update()
    {
    
    }
}
