// Stand-in for the outside torch script Torchelight: each frame IntensityLight drives the Light on its object.
using UnityEngine;

public class Torchelight : MonoBehaviour {
    public float IntensityLight;

    void Update()
    {
        light.intensity = IntensityLight;
    }
}
