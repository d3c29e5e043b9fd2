/*
 * When the player hits this trigger while flagged as in a ramp, it clears the flag and sends Jump.
 * Otherwise it sends Crashed.
 */
using System;
using UnityEngine;

[Serializable]
public class SideRampScript : MonoBehaviour
{
	public virtual void OnTriggerEnter (Collider other)
	{
		if (PlayerManagerScript.GetInstance().IsInRamp())
		{
			PlayerManagerScript.GetInstance().SetInRamp(false);
			PlayerManagerScript.GetInstance().GetPlayer().SendMessage("Jump", SendMessageOptions.DontRequireReceiver);
		}
		else
			PlayerManagerScript.GetInstance().GetPlayer().SendMessage("Crashed", SendMessageOptions.DontRequireReceiver);
	}
}
