using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class GateScript : MonoBehaviour
{
    /// <summary>
    /// These are filled only while playing. Update never reads them in edit mode.
    /// </summary>
    private Transform SkierTransform;
    private ControlSkierSCript Skierscr;
    private InnerColliderScript InnerCollScr;
    private static float PI = 3.1415926F;

    private Transform LeftPole;
    private Transform RightPole;
    private Transform ShadeLeftPole;
    private Transform ShadeRightPole;

    private Transform InnerGateCollider;

    public float GateWidth = 10.0F;
    public float GateAngle;

    private bool bPassed;
    private bool bLeftIndicDone;
    private bool bRightIndicDone;
    private bool MissedGate;

    public Transform GetLeftPole()
    {
        return LeftPole;
    }

    public Transform GetRightPole()
    {
        return RightPole;
    }

    /// <summary>
    /// This runs in the editor too because of ExecuteInEditMode. The children "Left Pole", "Right
    /// Pole", "Shade Left Pole", "Shade Right Pole" and "InnerCollider" must exist, or the position
    /// code throws.
    /// </summary>
    public void Awake()
    {
        LeftPole = transform.Find("Left Pole");
        RightPole = transform.Find("Right Pole");
        ShadeLeftPole = transform.Find("Shade Left Pole");
        ShadeRightPole = transform.Find("Shade Right Pole");

        if (Application.isPlaying)
        {
            // Get the skier
            SkierTransform = PlayerManagerScript.GetInstance().GetPlayer().transform;

            // Get skier script
            Skierscr = PlayerManagerScript.GetInstance().GetScript();
        }

        // Each pole sits half the gate width from the gate centre, turned by GateAngle degrees.
        // With width 10 and angle 0 the left pole lands at x - 5 and the right at x + 5. With
        // angle 90 both keep the centre x, and the left pole sits 5 above in y while the right
        // sits 5 below.
        Vector3 position = LeftPole.position;
        position.x = transform.position.x - GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
        LeftPole.position = position;

        //left pole on Z
        // The left pole is raised in y while the right is lowered, so the two poles stay on
        // opposite sides of the centre along the tilted line. Despite the Z comments, only y is
        // written.
        position = LeftPole.position;
        position.y = transform.position.y + GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
        LeftPole.position = position;


        //right pole on X
        position = RightPole.position;
        position.x = transform.position.x + GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
        RightPole.position = position;

        //right pole on Z
        position = RightPole.position;
        position.y = transform.position.y - GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
        RightPole.position = position;

        //Shade pole on x
        // The shadows take exactly the same offsets as their poles, so they stay under them when
        // width or angle change.
        position = ShadeLeftPole.position;
        position.x = transform.position.x - GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
        ShadeLeftPole.position = position;

        //Shadw pole on Z
        position = ShadeLeftPole.position;
        position.y = transform.position.y + GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
        ShadeLeftPole.position = position;

        //Shade pole on x
        position = ShadeRightPole.position;
        position.x = transform.position.x + GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
        ShadeRightPole.position = position;

        //Shade pole on Z
        position = ShadeRightPole.position;
        position.y = transform.position.y - GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
        ShadeRightPole.position = position;

        // Set the innercollider to the middle of the gate
        InnerGateCollider = transform.Find("InnerCollider");


        // BoxCollider.size is a struct, so it is copied, changed and assigned back. Only x takes
        // the gate width, while y and z keep their values from the scene.
        Vector3 size = ((BoxCollider)InnerGateCollider.gameObject.GetComponent(typeof(BoxCollider))).size;
        size.x = GateWidth;
        ((BoxCollider)InnerGateCollider.gameObject.GetComponent(typeof(BoxCollider))).size = size;

        // Set the new rotation
        InnerGateCollider.rotation = Quaternion.AngleAxis(-GateAngle, new Vector3(0, 0, 1));

        InnerCollScr = (InnerColliderScript)InnerGateCollider.GetComponent(typeof(InnerColliderScript));

        // The -55 degree tilt around x is applied only in play mode, so the editor shows the poles
        // upright. Because it is relative, it is applied once per Awake.
        if (Application.isPlaying)
        {
            //leftpole
            LeftPole.transform.RotateAround(LeftPole.transform.position, new Vector3(1.0F, 0.0F, 0.0F), -55.0F);
            //rightpole
            RightPole.transform.RotateAround(RightPole.transform.position, new Vector3(1.0F, 0.0F, 0.0F), -55.0F);
            //turn
            InnerGateCollider.rotation = Quaternion.AngleAxis(-GateAngle, new Vector3(0, 0, 1));
        }
    }

    /// <summary>
    /// This clears the pass and missed state and the indicator flags, so the gate can be run again.
    /// Pole children without a Reset receiver are skipped silently.
    /// </summary>
    public void Reset()
    {
        InnerCollScr.Reset();
        bPassed = false;
        bLeftIndicDone = false;
        bRightIndicDone = false;
        MissedGate = false;
        LeftPole.gameObject.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        RightPole.gameObject.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// This returns true when the skier went through the inner collider or the gate was flagged as
    /// missed. In both cases the gate counts as dealt with.
    /// </summary>
    public bool IsGatePassed()
    {
        bool passed = InnerCollScr.IsPassed();

        if (!passed == true)
        {
            passed = MissedGate;
        }
        return passed;
    }

    public void SetPassed()
    {
        InnerCollScr.SetPassed();
    }

    public bool IsLeftIndicDone()
    {
        return bLeftIndicDone;
    }

    public bool IsRightIndicDone()
    {
        return bRightIndicDone;
    }

    public void SetLeftIndicDone()
    {
        bLeftIndicDone = true;
    }

    public void SetRightIndicDone()
    {
        bRightIndicDone = true;
    }

    /// <summary>
    /// In the editor this re-places the poles every frame, so changes to width or angle show at
    /// once. While playing it only checks for a missed gate.
    /// </summary>
    public void Update()
    {
        if (!Application.isPlaying)
        {
            //left pole on X
            Vector3 position = LeftPole.position;
            position.x = transform.position.x - GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
            LeftPole.position = position;

            //left pole on Z
            position = LeftPole.position;
            position.y = transform.position.y + GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
            LeftPole.position = position;

            //right pole on X
            position = RightPole.position;
            position.x = transform.position.x + GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
            RightPole.position = position;

            //right pole on Z
            position = RightPole.position;
            position.y = transform.position.y - GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
            RightPole.position = position;

            //Shade left pole on X
            position = ShadeLeftPole.position;
            position.x = transform.position.x - GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
            ShadeLeftPole.position = position;

            //Shade left pole on Z
            position = ShadeLeftPole.position;
            position.y = transform.position.y + GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
            ShadeLeftPole.position = position;

            //Shade right pole on X
            position = ShadeRightPole.position;
            position.x = transform.position.x + GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
            ShadeRightPole.position = position;

            //Shade right pole on Z
            position = ShadeRightPole.position;
            position.y = transform.position.y - GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
            ShadeRightPole.position = position;

            // Set the innercollider to the middle of the gate

            InnerGateCollider = transform.Find("InnerCollider");

            Vector3 size = ((BoxCollider)InnerGateCollider.gameObject.GetComponent(typeof(BoxCollider))).size;
            size.x = GateWidth;
            ((BoxCollider)InnerGateCollider.gameObject.GetComponent(typeof(BoxCollider))).size = size;

            // Set the new rotation
            InnerGateCollider.rotation = Quaternion.AngleAxis(-GateAngle, new Vector3(0, 0, 1));
        }
        else if (Skierscr.IsPlaying() == true && InnerCollScr.IsPassed() == false && MissedGate == false)
        {
            //Skier has gone passed a gate without tag the gate. 
            if (SkierTransform.position.y < LeftPole.position.y - 3)
            {
                // The skier has to be more than 3 units below both poles in y. On a tilted gate,
                // that means being past the lower pole as well.
                if (SkierTransform.position.y < RightPole.position.y - 3)
                {
                    Skierscr.MissedGate();
                    MissedGate = true;
                }
            }
        }
    }
}
