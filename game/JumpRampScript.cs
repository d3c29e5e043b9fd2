/*
 * On trigger entry, unless the skier is already jumping, clears the in-ramp state and sends Jump,
 * which needs no receiver.
 */
using System;
using UnityEngine;

[Serializable]
public class JumpRampScript : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other)
	{
		if (!PlayerManagerScript.GetInstance().GetScript().IsJumping())
		{
			PlayerManagerScript.GetInstance().SetInRamp(false);
			PlayerManagerScript.GetInstance().GetPlayer().SendMessage("Jump", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main()
	{
	}
}
