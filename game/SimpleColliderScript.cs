/*
 * Caches the skier script once in Start and crashes the player whenever any collider enters this
 * trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class SimpleColliderScript : MonoBehaviour
{
	public Material BoxMaterial;

	private ControlSkierSCript scr;

	private GameObject Box;

	private BoxCollider coll;

	public virtual void Awake ()
	{
	}

	public virtual void OnDrawGizmos ()
	{
	}

	public virtual void Start ()
	{
		scr = PlayerManagerScript.GetInstance().GetScript();
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		scr.Crashed();
	}
}
