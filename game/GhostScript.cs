/*
 * Each frame, while a ghost record exists and the skier is starting or playing, asks the manager
 * for the ghost's state at the current race time. It places the ghost, fades it by distance to the
 * player and poses it from the recorded animation time. Otherwise it parks the ghost at z 10.
 */
using UnityEngine;

[System.Serializable]
public class GhostScript : MonoBehaviour
{
    GameObject SkierGhost;
    GhostManagerScript GhostMgr;
    bool GhostActive;
    ControlSkierSCript scr;

    void Start()
	{
        SkierGhost = transform.Find("male_player_ghost").gameObject;
        GhostMgr = GhostManagerScript.GetInstance();
        Vector3 position = transform.position;
        // z 10 is the idle spot used whenever the ghost is not replaying.
        position.z = 10f;
        transform.position = position;
        scr = PlayerManagerScript.GetInstance().GetScript();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (GhostMgr.HasGhostRecord() == false || (scr.GetState() != eSkierState.ePlay && scr.GetState()!=eSkierState.eStart ))
        {
            Vector3 position = transform.position;
            position.z = 10f;
            transform.position = position;
            GhostActive = false;
            return;
        }

        float ftime = scr.GetRaceTime();
        
        if (GhostMgr.GhostInterpolate(ftime))
        {
            if (!GhostActive)
                GhostActive = true;

            transform.position = GhostMgr.GetGhostPosition();

            // The distance is scaled by 0.1, so a gap of 1 unit gives an alpha of 0.02, and 10
            // units or more clamps to the full 0.2.
            float fDist = 0.1f * Vector3.Distance(transform.position, scr.GetPosition());

            float alpha = Mathf.Lerp(0f, 0.2f, fDist);
            Color color = SkierGhost.GetComponent<Renderer>().material.color;
            color.a = alpha;
            SkierGhost.GetComponent<Renderer>().material.color = color;

            string anim = GhostMgr.GetGhostAnim();
            GetComponent<Animation>().Play(anim);
            GetComponent<Animation>()[anim].time = GhostMgr.GetGhostAnimTime();
            // A speed of 0 plus Sample sets the pose purely from the recorded time instead of
            // letting the clip play on.
            GetComponent<Animation>()[anim].speed = 0;
            GetComponent<Animation>().Sample();
        }
        else
            if (GhostActive)
            {
                Vector3 position = transform.position;
                position.z = 10f;
                transform.position = position;
                GhostActive = false;
            }
    }
}
