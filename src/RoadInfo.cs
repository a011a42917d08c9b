/*
 * Describes one road piece and hands out randomised spawn points on it. Awake cuts Length into
 * 16-unit segments along Z and gives each lane from Config.Game.Lines its own list of segment
 * indices. Start shuffles those lists. GetVehicleCreationPosition pairs a shuffled run of lanes
 * with the per-lane segment orders to build positions, then reshuffles every lane list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Position and rotation pair that starts at the origin with identity rotation.
/// </summary>
public class Pose
{
    public Vector3 position;
    public Quaternion rotation;

    public Pose()
    {
        position = Vector3.zero;
        rotation = Quaternion.identity;
    }
}

public class RoadInfo : MonoBehaviour
{
    public float Length;
    public Collider BaseCollider;
    public bool IsDummy;
    public bool IsLastMultiRoad;
    private int mID;

    public Pose OffsetPose
    {
        get { return mOffsetPose; }
    }

    public Pose OnsetPose
    {
        get { return mOnsetPose; }
    }

    public int ID
    {
        get { return mID; }
        set { mID = value; }
    }

    public float[] Lines
    {
        get { return mLines; }
    }

    private Pose       mOffsetPose;
    private Pose       mOnsetPose;

    private float[]    mLines;
    private float[]    mSegments;
    private bool       mIsMultiplayer;
    private bool       mBornIndexShuffled;
    private int        mSegmentLength = 16;    

    private List<List<int>> mBornIndex; 
    public Dictionary<int, int>[] mVehiclesOnThisByID;
    
    void Awake()
    {
        mOffsetPose = new Pose();
        // Both poses start at the same point, half the length along Z; for example, Length 64 puts
        // them at z = 32.
        mOffsetPose.position = new Vector3(0, 0, Length / 2);
        mOnsetPose = new Pose();
        mOnsetPose.position =  new Vector3(0, 0, Length / 2);
        mLines = Config.Game.Lines;

        mVehiclesOnThisByID = new Dictionary<int, int>[2];
        mVehiclesOnThisByID[0] = new Dictionary<int, int>();
        mVehiclesOnThisByID[1] = new Dictionary<int, int>();

        // Length is cast before dividing, so a trailing partial segment is dropped. Length 70
        // gives 70 / 16 = 4 segments at z = i*16 - 35, that is -35, -19, -3 and 13.
        int segmentCount = (int)Length / mSegmentLength;
        mSegments = new float[segmentCount];
        for(int i = 0; i < segmentCount; i++)
        {
            mSegments[i] = (i * mSegmentLength) - Length / 2;
        }

        mBornIndex = new List<List<int>>();
        // Each lane starts with the order 0..segmentCount-1, and shuffling later gives every lane
        // its own segment order.
        for(int i=0; i< mLines.Length; i++)
        {
            List<int> myLine = new List<int>();
            for(int j = 0; j < mSegments.Length; j++)
            {
                myLine.Add(j);
            }
            mBornIndex.Add(myLine);
        }

        // This flag decides both which pieces shuffle at Start and which random source shuffle
        // uses.
        mIsMultiplayer = DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER;
        mBornIndexShuffled = false;
    }

    void Start()
    {
        ShuffleBornIndex();
    }

    private void ShuffleBornIndex()
    {
        // In multiplayer only dummy pieces shuffle here, and in single-player only non-dummy ones.
        // The other pieces keep the order 0..n-1 until GetVehicleCreationPosition reshuffles them.
        if (mIsMultiplayer)
        {
            if (IsDummy)
            {
                for (int i = 0; i < mBornIndex.Count; i++)
                {
                    List<int> line = mBornIndex[i];
                    // List<int> is a reference type, so shuffling the local variable reorders the
                    // list stored in mBornIndex.
                    shuffle(ref line);
                }
            }
        }
        else if (!IsDummy)
        {
            for (int i = 0; i < mBornIndex.Count; i++)
            {
                List<int> line = mBornIndex[i];
                shuffle(ref line);
            }
        }  

        mBornIndexShuffled = true;
    }

    /// <summary>
    /// Shuffles in place: each position i swaps with a random index r drawn from i up to Count.
    /// Unity's integer Random.Range excludes its maximum, so r stays in bounds.
    /// </summary>
    private void shuffle(ref List<int> numbers)
    {

        for (int i = 0; i < numbers.Count; i++)
        {
            int tmp = numbers[i];
            int r = i;

            if (mIsMultiplayer) {
                r = ObviousRandomVehiclePositions.Range(i, numbers.Count);
            }
            else
            {
                r = Random.Range(i, numbers.Count);
            }

            numbers[i] = numbers[r];
            numbers[r] = tmp;
        }
    }

    /// <summary>
    /// Type 0 uses all lanes; type 1 uses the lower half of lane indices and type 2 the upper half,
    /// each with half the points. When ignoreFirstLine is set, points in lane 3 are dropped, so the
    /// array can be shorter than toCreate.
    /// </summary>
    public Vector3[] GetVehicleCreationPosition(bool ignoreFirstLine, int type = 0)
    {       
        if(!mBornIndexShuffled)
        {
            ShuffleBornIndex();
        }

        List<int> lineIndex = new List<int>();
        List<int> randLineIndex = new List<int>();
        // For example, 4 lanes and 4 segments give toCreate = 16.
        int toCreate = (mLines.Length *  mSegments.Length);

        if(type == 0)
        {
            for(int i = 0; i< mLines.Length; i++)
            {
                lineIndex.Add(i);
            }

            // Enough shuffled rounds are appended to cover toCreate: 16 / 4 + 1 = 5 rounds of 4
            // lanes gives 20 entries, which is at least 16.
            int countMultiplier = (toCreate / mLines.Length) + 1;

            for (int i = 0; i < countMultiplier; i++)
            {
                shuffle(ref lineIndex);
                randLineIndex.AddRange(lineIndex);
            }
        }
        else if (type == 1)
        {
            toCreate = toCreate / 2;
            for (int i = 0; i < mLines.Length / 2; i++)
            {
                lineIndex.Add(i);
            }

            // For 4 lanes and 4 segments, toCreate is 8 and (8 / 4) * 2 + 1 = 5 rounds of 2 lanes
            // give 10 entries.
            int countMultiplier = (toCreate / mLines.Length) * 2 + 1;

            for (int i = 0; i < countMultiplier; i++)
            {
                shuffle(ref lineIndex);
                randLineIndex.AddRange(lineIndex);
            }
        }
        else if(type == 2)
        {
            toCreate = toCreate / 2;
            for (int i = mLines.Length / 2; i < mLines.Length; i++)
            {
                lineIndex.Add(i);
            }

            int countMultiplier = (toCreate / mLines.Length) * 2 + 1;

            for (int i = 0; i < countMultiplier; i++)
            {
                shuffle(ref lineIndex);
                randLineIndex.AddRange(lineIndex);
            }
        }
        
        List<Vector3> res = new List<Vector3>();

        for(int i = 0; i < toCreate; i++)
        {
            // With 4 lanes in type 0, i = 5 takes the second lane of the second shuffled round and
            // slot i / 4 = 1 of that lane's shuffled segment list. Within each block of four,
            // every lane uses the same slot.
            int line = randLineIndex[i];
            int sector = 0;
            
            if(type == 0)
            {
                sector = mBornIndex[line][i / 4];
            }
            else if(type == 1)
            {
                sector = mBornIndex[line][i / 2];
            }
            else if (type == 2)
            {
                sector = mBornIndex[line][i / 2];
            }
           
            // The lane value gives x, GroundHeight gives y and the segment offset gives z. These
            // are added directly to transform.position along world axes.
            Vector3 pos = this.transform.position + new Vector3(mLines[line], Config.Game.GroundHeight, mSegments[sector]);

            // A skipped point still consumes its lane and slot.
            if (!ignoreFirstLine || line != 3)
            {
                res.Add(pos);
            }

        }       

        // Re-shuffle line lanes
        for(int i = 0; i < mBornIndex.Count; i++)
        {
            // Every piece's lists are reshuffled here, dummy or not, so the next call draws
            // different slots.
            List<int> line = mBornIndex[i];
            shuffle(ref line);
        }

        return res.ToArray();
    }



}
