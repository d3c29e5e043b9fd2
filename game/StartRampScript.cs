/*
 * When the player enters its trigger, starts a ramp ride with this object's tuning values, unless
 * the player is already jumping or in a ramp.
 */
using System;
using UnityEngine;

[Serializable]
public class StartRampScript : MonoBehaviour
{
	public float angle;

	public float jumpscale;

	public float shadowscale;

	public float camerazoom;

	public float camerashift;

	public float cameratime;

	public float camerarestoretime;

	/// <summary>
	/// These are only defaults; values serialized on the component in the scene replace them.
	/// </summary>
	public StartRampScript ()
	{
		angle = 10f;
		jumpscale = 1f;
		shadowscale = 0.25f;
		camerazoom = 6.5f;
		camerashift = -12f;
		cameratime = 0.5f;
		camerarestoretime = 0.5f;
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		if (!PlayerManagerScript.GetInstance().GetScript().IsJumping() && !PlayerManagerScript.GetInstance().IsInRamp())
		{
			// The flag is set first, so a second entry is ignored until SideRampScript clears it.
			PlayerManagerScript.GetInstance().SetInRamp(true);
			PlayerManagerScript.GetInstance().GetScript().StartRamp(angle, jumpscale, shadowscale, camerazoom, camerashift, cameratime, camerarestoretime);
		}
	}
}
