using System;
using UnityEngine;

/// <summary>
/// The race camera: follows the current rider, looking from -z, placed Zoom ahead (downhill, -y)
/// and Shift off the slope; the zoom and shift ease towards the targets that Zoom() sets.
/// </summary>
[Serializable]
public class FollowSkierScript : MonoBehaviour
{
	public float Smooth = 0.5f;		// Easing time (s); the rider changes it for ramps and the finish

	private float NormalSmooth = 0.5f;
	private float ZoomNow = 5;
	private float ShiftNow = -15.2f;
	private float ZoomTarget = 5;
	private float ShiftTarget = -15.2f;

	public virtual void Start()
	{
		NormalSmooth = Smooth;
	}

	public virtual void Update()
	{
		float k = Smooth > 0 ? Mathf.Clamp01(Time.deltaTime / Smooth) : 1;
		ZoomNow = Mathf.Lerp(ZoomNow, ZoomTarget, k);
		ShiftNow = Mathf.Lerp(ShiftNow, ShiftTarget, k);
		transform.position = PlayerManagerScript.GetInstance().GetPlayer().transform.position + new Vector3(0, -ZoomNow, ShiftNow);
	}

	public virtual void Zoom(float _zoom, float _shift)
	{
		ZoomTarget = _zoom;
		ShiftTarget = _shift;
	}

	public virtual void RestoreSmooth()
	{
		Smooth = NormalSmooth;
	}
}
