/*
 * Registers each road piece's collider in a shared static table, so a cubemap can be looked up
 * from a collider. Each piece chooses between two cubemaps once, in Start or on the first GetCube
 * call, whichever comes first.
 */
using System.Collections.Generic;
using UnityEngine;


public class RoadCubeMapInfo : MonoBehaviour
{
    public static Dictionary<Collider, RoadCubeMapInfo> CubeMapsDictionary;

    public Cubemap Cube;
    public Cubemap Cube2;
    private Cubemap mCurrentCubeMap;
    private bool mInitialized = false;
    public float RotationSpeedConstant = 0.5f;

    private void Awake()
    {
        if(CubeMapsDictionary == null)
        {
            CubeMapsDictionary = new Dictionary<Collider, RoadCubeMapInfo>();
        }

        // Add throws if the same Collider is registered twice. OnDestroy removes the entry again.
        CubeMapsDictionary.Add(GetComponent<Collider>(), GetComponent<RoadCubeMapInfo>());
        mCurrentCubeMap = Cube;
        mInitialized = false;
    }

    void Start()
    {
        Init();
    }

    private void OnDestroy()
    {
        CubeMapsDictionary.Remove(GetComponent<Collider>());
    }

    private void Init()
    {
        // Cube2 replaces the Cube set in Awake only when both time-of-day checks hold and Cube2 is
        // assigned.
        if (DRAVATROSingleManager<TimeOfDayManager>.Instance.GetIndex() <= 1 && DRAVATROSingleManager<TimeOfDayManager>.Instance.GetNormalizedIndex() == 1 && Cube2 != null)
        {
            mCurrentCubeMap = Cube2;
        }

        mInitialized = true;
    }

    public Cubemap GetCube()
    {
        if(!mInitialized)
        {
            Init();
        }

        return mCurrentCubeMap;
    }
}
