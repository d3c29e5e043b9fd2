/*
 * Marks an inner box collider as passed once the skier's ray hits it, while testing is enabled and
 * the skier is playing. The flag stays set until Reset.
 */
using System;
using UnityEngine;

[Serializable]
public class InnerColliderScript : MonoBehaviour
{
	private bool bPassed;

	private ControlSkierSCript scr;

	private Collider coll;

	private bool bPerformCollisionTest;

	public virtual void SetPerformCollision(bool _perform)
	{
		bPerformCollisionTest = _perform;
	}

	public virtual void Start()
	{
		scr = PlayerManagerScript.GetInstance().GetScript();
		coll = (BoxCollider)GetComponent(typeof(BoxCollider));
	}

	public virtual bool IsPassed()
	{
		return bPassed;
	}

	public virtual void SetPassed()
	{
		bPassed = true;
	}

	public virtual void Reset()
	{
		bPassed = false;
	}

	public virtual void Update()
	{
		// coll is null without a BoxCollider, and testing stays off until
		// SetPerformCollision(true).
		if (coll != null && bPerformCollisionTest && scr.IsPlaying())
		{
			RaycastHit hitInfo = default(RaycastHit);
			// Counts every raycast on a static counter shared by all instances.
			ControlSkierSCript.NbRayTrace++;
			if (coll.Raycast(scr.GetSkierRay(), out hitInfo, scr.GetRayMagnitude()))
			{
				bPassed = true;
			}
		}
	}

	public virtual void Main()
	{
	}
}
