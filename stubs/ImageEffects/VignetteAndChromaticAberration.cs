// Stand-in for Unity's Standard Assets image effects: the camera's vignette, switched on and off by the fire bonus; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : MonoBehaviour { }
}
