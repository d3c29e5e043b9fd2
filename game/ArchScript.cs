/*
 * Tilts the arch by -55 degrees about the x axis on wake, treats any collider entering its trigger
 * as a player crash, and is enabled only while visible.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class ArchScript : UnityEngine.MonoBehaviour {
	private ControlSkierSCript scr;

	public virtual void Awake()
	{
		transform.RotateAround(transform.position, new Vector3(1, 0, 0), -55);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		PlayerManagerScript.GetInstance().GetScript().Crashed();
	}

	public virtual void OnBecameVisible()
	{
		enabled = true;
	}

	public virtual void OnBecameInvisible()
	{
		enabled = false;
	}
}
