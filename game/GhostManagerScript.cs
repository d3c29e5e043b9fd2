/*
 * Records the player's run as time-stamped keys and replays a saved run as a ghost. AddKey
 * collects keys into the record list while racing, and SaveGhost writes that list to a per-level
 * binary file and makes it the replay list. LoadGhost fills the replay list from that file. Each
 * frame, GhostInterpolate walks the replay list by race time, and the getters return the blended
 * position and animation. GhostInit must run before GhostReset, because ActivateGhostModel uses
 * the ghost objects that GhostInit finds.
 */
using UnityEngine;
using System.Collections;
using System.IO;

[System.Serializable]
public class GhostManagerScript
{
    /// <summary>
    /// The single shared instance, created on first request; the constructor is private, so
    /// GetInstance is the only way to get one.
    /// </summary>
    static GhostManagerScript Instance;

    static public GhostManagerScript GetInstance()
    {
        if (Instance == null)
            Instance = new GhostManagerScript();

        return Instance;
    }

    ArrayList GhostRecordArray, GhostReplayArray;
    /// <summary>
    /// Minimum race-time spacing between recorded keys: with the last key at 2.00, a call at 2.05
    /// is dropped and one at 2.12 is stored.
    /// </summary>
    static float KEY_INTERVAL = 0.1f;

    float m_fLastKeyTime;
    int m_nReplayCurrentKeyIndex;
    float m_fCurrentAnimTime;
    Vector3 m_vCurrentPosition;
    int m_nCurrentAnimType;
    /// <summary>
    /// Accumulated missed-gate time, subtracted from race time in both AddKey and GhostInterpolate
    /// so that recording and replay line up on the same shifted clock.
    /// </summary>
    float m_fMissedGateTime;
    bool m_bHasGhostRecord;
    /// <summary>
    /// 0, 1 or 2 select the skier, surfer or sleigher model in ActivateGhostModel; it is set by
    /// SaveGhost from the current player or by LoadGhost from the file.
    /// </summary>
    int m_CurrentGhostType;

    GameObject SkierGhost, SurferGhost, SleigherGhost;

    private GhostManagerScript()
    {
        GhostRecordArray = new ArrayList();
        GhostReplayArray = new ArrayList();
    }

    public void GhostInit()
    {
        GhostReplayArray.Clear();
        // LoadGhost appends to the replay list, which is why the list is cleared first.
        m_bHasGhostRecord = LoadGhost();

        SkierGhost = GameObject.Find("GhostSkier");
        SurferGhost = GameObject.Find("GhostSurfer");
        SleigherGhost = GameObject.Find("GhostSleigher");
    }

    public void GhostReset()
    {
        // Only the record list is cleared, so the loaded or last saved ghost stays available to
        // race against.
        GhostRecordArray.Clear();
        m_fLastKeyTime = 0f;
        m_nReplayCurrentKeyIndex = 0;
        m_fMissedGateTime = 0f;

        ActivateGhostModel();
    }

    public bool HasGhostRecord()
    {
        return m_bHasGhostRecord;
    }

    public void AddKey(float _racetime, float _animtime, Vector3 _playerpos, int _animtype)
    {
        GhostKey key = new GhostKey();

        // Race time 12.5 with 2.0 of missed-gate time gives a key time of 10.5.
        float time = _racetime - m_fMissedGateTime;

        // After a reset the last key time is 0, so the first stored key has a time of at least
        // 0.1.
        if (time - m_fLastKeyTime < KEY_INTERVAL)
            return;

        key.m_raceTime = time;
        key.m_animType = _animtype;
        key.m_animTime = _animtime;
        key.m_posx = _playerpos.x;
        key.m_posy = _playerpos.y;
        key.m_posz = _playerpos.z;

        m_fLastKeyTime = time;

        GhostRecordArray.Add(key);
    }

    public bool GhostInterpolate(float _racetime)
    {
        if (GhostReplayArray.Count == 0)
            return false;

        // Reads the pair at the current index, so the replay list must hold at least two keys; the
        // index only moves forward until GhostReset.
        GhostKey curKey = (GhostKey)GhostReplayArray[m_nReplayCurrentKeyIndex];
        GhostKey nextKey = (GhostKey)GhostReplayArray[m_nReplayCurrentKeyIndex + 1];

        float time = _racetime - m_fMissedGateTime;

        // Before the first key's time there is nothing to show yet.
        if (curKey.m_raceTime > time)
            return false;

        // Past the last key while on the final pair, the replay has finished.
        if(nextKey.m_raceTime < time && m_nReplayCurrentKeyIndex == GhostReplayArray.Count-2)
            return false;

        // Advances at most one key per call. If time skipped several keys, the fraction below
        // exceeds 1; Mathf.Lerp clamps it, so the ghost holds at nextKey until later calls catch
        // up.
        if (nextKey.m_raceTime < time)
        {
            m_nReplayCurrentKeyIndex++;
            curKey = (GhostKey)GhostReplayArray[m_nReplayCurrentKeyIndex];
            nextKey = (GhostKey)GhostReplayArray[m_nReplayCurrentKeyIndex + 1];
        }

        // Keys at 1.0 and 1.1 with time 1.05 give a fraction of 0.5.
        float fraction = (time - curKey.m_raceTime) / (nextKey.m_raceTime - curKey.m_raceTime);
        m_vCurrentPosition.x = Mathf.Lerp(curKey.m_posx, nextKey.m_posx, fraction);
        m_vCurrentPosition.y = Mathf.Lerp(curKey.m_posy, nextKey.m_posy, fraction);
        m_vCurrentPosition.z = Mathf.Lerp(curKey.m_posz, nextKey.m_posz, fraction);

        // On leaving the start clip (type 0) for a move, the new clip starts from time 0 instead
        // of blending times that belong to two different clips.
        if (curKey.m_animType == 0 && nextKey.m_animType > 0)
        {
            m_fCurrentAnimTime = 0f;
            m_nCurrentAnimType = nextKey.m_animType;
        }
        else
        {
            m_fCurrentAnimTime = Mathf.Lerp(curKey.m_animTime, nextKey.m_animTime, fraction);
            m_nCurrentAnimType = curKey.m_animType;
        }
        
        return true;
    }

    public void MissedGate(float _time)
    {
        m_fMissedGateTime += _time;
    }

    public float GetGhostAnimTime()
    {
        return m_fCurrentAnimTime;
    }

    public Vector3 GetGhostPosition()
    {
        return m_vCurrentPosition;
    }

    public string GetGhostAnim()
    {
        string anim = null;

        // Codes 0 to 6 map to clip names; any other code returns null.
        switch (m_nCurrentAnimType)
        {
            case 0: anim = "start"; break;
            case 1: anim = "turnleft"; break;
            case 2: anim = "turnright"; break;
            case 3: anim = "schussleft"; break;
            case 4: anim = "schussright"; break;
            case 5: anim = "jumpleft"; break;
            case 6: anim = "jumpright"; break;

        }

        return anim;
    }

    public void ActivateGhostModel()
    {
        // Any other type activates no model.
        switch (m_CurrentGhostType)
        {
            case 0:
                SkierGhost.SetActiveRecursively(true);
                SurferGhost.SetActiveRecursively(false);
                SleigherGhost.SetActiveRecursively(false);
                break;
            case 1:
                SkierGhost.SetActiveRecursively(false);
                SurferGhost.SetActiveRecursively(true);
                SleigherGhost.SetActiveRecursively(false);
                break;
            case 2:
                SkierGhost.SetActiveRecursively(false);
                SurferGhost.SetActiveRecursively(false);
                SleigherGhost.SetActiveRecursively(true);
                break;

        }
    }

    public void SaveGhost()
    {
        // One file per loaded level, replaced on every save.
        FileStream fileStream = File.Create(Application.persistentDataPath + "/" + Application.loadedLevelName + ".dat");
        using BinaryWriter writer = new BinaryWriter(fileStream);  // closed too when a write throws

        GhostReplayArray.Clear();

        // Layout: int key count, int ghost type, then for each key float, int, float, float,
        // float, float. LoadGhost reads in this exact order, so both must change together.
        writer.Write(GhostRecordArray.Count);
        m_CurrentGhostType = PlayerManagerScript.GetInstance().GetCurrentPlayer();
        writer.Write(m_CurrentGhostType);
        for(int i=0;i<GhostRecordArray.Count;i++)
        {
            GhostKey key = (GhostKey)GhostRecordArray[i];
            GhostReplayArray.Add(key);
            writer.Write(key.m_raceTime);
            writer.Write(key.m_animType);
            writer.Write(key.m_animTime);
            writer.Write(key.m_posx);
            writer.Write(key.m_posy);
            writer.Write(key.m_posz);
        }
        // The just-recorded run is now in the replay list, so replay works without reloading.
        m_bHasGhostRecord = true;
        writer.Close();
    }

    public bool LoadGhost()
    {
        if (File.Exists(Application.persistentDataPath + "/" + Application.loadedLevelName + ".dat"))
        {
            FileStream fileStream = File.Open(Application.persistentDataPath + "/" + Application.loadedLevelName + ".dat",
                                              FileMode.Open);
            using BinaryReader reader = new BinaryReader(fileStream);  // closed too when a read throws
            try
            {
                // The header is read before the keys, matching the order SaveGhost writes.
                int nNbKeys = reader.ReadInt32();
                m_CurrentGhostType = reader.ReadInt32();

                for (int i = 0; i < nNbKeys; i++)
                {
                    GhostKey key = new GhostKey();
                    key.m_raceTime = reader.ReadSingle();
                    key.m_animType = reader.ReadInt32();
                    key.m_animTime = reader.ReadSingle();
                    key.m_posx = reader.ReadSingle();
                    key.m_posy = reader.ReadSingle();
                    key.m_posz = reader.ReadSingle();
                    GhostReplayArray.Add(key);
                }
            }
            catch (EndOfStreamException)
            {
                // A file cut short, as a failed save leaves it, holds no ghost
                GhostReplayArray.Clear();
                return false;
            }

            reader.Close();
            return true;
        }
        return false;
    }

    /// <summary>
    /// DEBUG FUNCTIONS
    /// </summary>
    public void DEBUG_LogGhostRecordKeys()
    {
        for (int i = 0; i < GhostRecordArray.Count; i++)
        {
            GhostKey key = (GhostKey)GhostRecordArray[i];
        }
    }

    public void DEBUG_LogGhostReplayKeys()
    {
        for (int i = 0; i < GhostReplayArray.Count; i++)
        {
            GhostKey key = (GhostKey)GhostReplayArray[i];
        }
    }

}
