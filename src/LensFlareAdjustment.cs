/*
 * Scales a LensFlare's brightness by the inverse square root of its distance from the main camera,
 * relative to the brightness the flare had at Awake. It registers itself with EnvManager in Start,
 * and the scaling is skipped while the component is disabled.
 */
using UnityEngine;


/* LensFlare yakinken cok kirli duruyor, uzakta iken sorun olmuyormus */

public class LensFlareAdjustment : MonoBehaviour, ILensFlareAdjust
{
    private LensFlare mLensFlare;

    private float mDistanceMultiplier = 1f;
    private float mInitialBrightness = 1f;

    public bool AdjustmentEnabled { get; set; }

    // Use this for initialization
    void Awake()
    {
        // The guard captures the starting brightness only once, so scaling works from that
        // baseline and not from an already scaled value.
        if (mLensFlare == null)
        {
            mLensFlare = GetComponent<LensFlare>();
            mInitialBrightness = mLensFlare.brightness;
        }
    }

    // Use this for initialization
    void Start()
    {
        EnvManager.Instance.Add(this);
    }

    void OnEnable()
    {
        AdjustmentEnabled = true;
    }

    void OnDisable()
    {
        AdjustmentEnabled = false;
    }

    public void AdjustBrightness()
    {
        if (!AdjustmentEnabled)
        {
            return;
        }

        if (mLensFlare != null)
        {
            mDistanceMultiplier = CheckDistance();
            mLensFlare.brightness = mDistanceMultiplier * mInitialBrightness;
        }
    }

    float CheckDistance()
    {
        Vector3 v = transform.position - Camera.main.transform.position;

        
        // The clamp caps the multiplier: a distance of 3 or less gives about 1.15, a distance of 4
        // gives exactly 1.0, and 1000 or more gives about 0.063.
        float range = Mathf.Clamp(v.magnitude, 3.0f, 1000f);

        return 2 / Mathf.Sqrt(range);
    }
}
