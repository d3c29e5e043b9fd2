/*
 * Tilts its object, crashes the player when anything enters its trigger, and enables its script
 * and collider only while the object is visible to a camera.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneSpriteCommonScriptNEVERSTATIC : MonoBehaviour
{
	private ControlSkierSCript scr;

	private Collider coll;

	private bool collEnabled;

	public virtual void Start ()
	{
		transform.RotateAround(transform.position, new Vector3(1f, 0f, 0f), -55f);
		scr = PlayerManagerScript.GetInstance().GetScript();
		coll = (Collider) transform.GetComponent(typeof(Collider));
		// With no collider, collEnabled stays false, so the visibility handlers never touch coll.
		if (coll)
			collEnabled = coll.enabled;
	}

	public virtual void OnBecameVisible ()
	{
		enabled = true;
		if (collEnabled)
			coll.enabled = true;
	}

	public virtual void OnBecameInvisible ()
	{
		enabled = false;
		if (collEnabled)
			coll.enabled = false;
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		scr.Crashed();
	}
}
