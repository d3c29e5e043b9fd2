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
    private InnerColliderScript scr;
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

        Vector3 newPosition1;
        // Each pole sits half the gate width from the gate centre, turned by GateAngle degrees.
        // With width 10 and angle 0 the left pole lands at x - 5 and the right at x + 5. With
        // angle 90 both keep the centre x, and the left pole sits 5 above in y while the right
        // sits 5 below.
        float leftPole = transform.position.x - GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
        newPosition1 = LeftPole.position;
        float newPosition1x = newPosition1.x = leftPole;
        Vector3 localVector3 = LeftPole.position = newPosition1;

        //left pole on Z
        Vector3 newPosition0;
        // The left pole is raised in y while the right is lowered, so the two poles stay on
        // opposite sides of the centre along the tilted line. Despite the Z comments, only y is
        // written.
        float leftPole0 = transform.position.y + GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
        newPosition0 = LeftPole.position;
        float newPosition0y = newPosition0.y = leftPole0;
        Vector3 localVector2 = LeftPole.position = newPosition0;


        //right pole on X
        Vector3 newPosition;
        float rightPole = transform.position.x + GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
        newPosition = RightPole.position;
        float newPositionx = newPosition.x = rightPole;
        Vector3 localVector3s2 = RightPole.position = newPosition;

        //right pole on Z
        Vector3 newPositions1;
        float rightPole1 = transform.position.y - GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
        newPositions1 = RightPole.position;
        float newPositiony = newPositions1.y = rightPole1;
        Vector3 localVector2s2 = RightPole.position = newPositions1;

        //Shade pole on x
        Vector3 newPositions2;
        // The shadows take exactly the same offsets as their poles, so they stay under them when
        // width or angle change.
        float shadeLeftPole = transform.position.x - GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
        newPositions2 = ShadeLeftPole.position;
        float newPositionxx = newPositions2.x = shadeLeftPole;
        Vector3 localVector3s3 = ShadeLeftPole.position = newPositions2;

        //Shadw pole on Z
        Vector3 newPositions3;
        float shadeLeftPole1 = transform.position.y + GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
        newPositions3 = ShadeLeftPole.position;
        float newPositionyy = newPositions3.y = shadeLeftPole1;
        Vector3 localVector2s3 = ShadeLeftPole.position = newPositions3;

        //Shade pole on x
        Vector3 newPositions4;
        float shadeRightPole = transform.position.x + GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
        newPositions4 = ShadeRightPole.position;
        float newPositionxxx = newPositions4.x = shadeRightPole;
        Vector3 localVector3s4 = ShadeRightPole.position = newPositions4;

        //Shade pole on Z
        Vector3 newPositions5;
        float shadeRightPole1 = transform.position.y - GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
        newPositions5 = ShadeRightPole.position;
        float newPositionyyy = newPositions5.y = shadeRightPole1;
        Vector3 localVector2s4 = ShadeRightPole.position = newPositions5;

        // Set the innercollider to the middle of the gate
        InnerGateCollider = transform.Find("InnerCollider");


        Vector3 newSize;
        float width = GateWidth;
        // BoxCollider.size is a struct, so it is copied, changed and assigned back. Only x takes
        // the gate width, while y and z keep their values from the scene.
        newSize = ((BoxCollider)InnerGateCollider.gameObject.GetComponent(typeof(BoxCollider))).size;
        float newWidthPosition = newSize.x = width;
        Vector3 localGateSize = ((BoxCollider)InnerGateCollider.gameObject.GetComponent(typeof(BoxCollider))).size = newSize;

        // Set the new rotation
        InnerGateCollider.rotation = Quaternion.AngleAxis(-GateAngle, new Vector3(0, 0, 1));

        scr = (InnerColliderScript)InnerGateCollider.GetComponent(typeof(InnerColliderScript));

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
        scr.Reset();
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
        bool passed = scr.IsPassed();

        if (!passed == true)
        {
            passed = MissedGate;
        }
        return passed;
    }

    public void SetPassed()
    {
        scr.SetPassed();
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
            Vector3 newPosition1;
            float leftPole = transform.position.x - GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
            newPosition1 = LeftPole.position;
            float newPosition1x = newPosition1.x = leftPole;
            Vector3 localVector3 = LeftPole.position = newPosition1;

            //left pole on Z
            Vector3 newPosition0;
            float leftPole0 = transform.position.y + GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
            newPosition0 = LeftPole.position;
            float newPosition0y = newPosition0.y = leftPole0;
            Vector3 localVector2 = LeftPole.position = newPosition0;

            //right pole on X
            Vector3 newPosition;
            float rightPole = transform.position.x + GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
            newPosition = RightPole.position;
            float newPositionx = newPosition.x = rightPole;
            Vector3 localVector3s2 = RightPole.position = newPosition;

            //right pole on Z
            Vector3 newPositions1;
            float rightPole1 = transform.position.y - GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
            newPositions1 = RightPole.position;
            float newPositiony = newPositions1.y = rightPole1;
            Vector3 localVector2s2 = RightPole.position = newPositions1;

            //Shade left pole on X
            Vector3 newPositions2;
            float shadeLeftPole = transform.position.x - GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
            newPositions2 = ShadeLeftPole.position;
            float newPositionxx = newPositions2.x = shadeLeftPole;
            Vector3 localVector3s3 = ShadeLeftPole.position = newPositions2;

            //Shade left pole on Z
            Vector3 newPositions3;
            float shadeLeftPole1 = transform.position.y + GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
            newPositions3 = ShadeLeftPole.position;
            float newPositionyy = newPositions3.y = shadeLeftPole1;
            Vector3 localVector2s3 = ShadeLeftPole.position = newPositions3;

            //Shade right pole on X
            Vector3 newPositions4;
            float shadeRightPole = transform.position.x + GateWidth * 0.5F * Mathf.Cos(GateAngle * PI / 180.0F);
            newPositions4 = ShadeRightPole.position;
            float newPositionxxx = newPositions4.x = shadeRightPole;
            Vector3 localVector3s4 = ShadeRightPole.position = newPositions4;

            //Shade right pole on Z
            Vector3 newPositions5;
            float shadeRightPole1 = transform.position.y - GateWidth * 0.5F * Mathf.Sin(GateAngle * PI / 180.0F);
            newPositions5 = ShadeRightPole.position;
            float newPositionyyy = newPositions5.y = shadeRightPole1;
            Vector3 localVector2s4 = ShadeRightPole.position = newPositions5;

            // Set the innercollider to the middle of the gate

            InnerGateCollider = transform.Find("InnerCollider");

            Vector3 newSize;
            float width = GateWidth;
            newSize = ((BoxCollider)InnerGateCollider.gameObject.GetComponent(typeof(BoxCollider))).size;
            float newWidthPosition = newSize.x = width;
            Vector3 localGateSize = ((BoxCollider)InnerGateCollider.gameObject.GetComponent(typeof(BoxCollider))).size = newSize;

            // Set the new rotation
            InnerGateCollider.rotation = Quaternion.AngleAxis(-GateAngle, new Vector3(0, 0, 1));
        }
        else if (Skierscr.IsPlaying() == true && scr.IsPassed() == false && MissedGate == false)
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
