/*
 * Applies the inspector color, opaque white by default, to the renderer's material when the object
 * wakes.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class ColorScript : UnityEngine.MonoBehaviour {
	public Color color;

	public ColorScript()
	{
		color = new Color(1, 1, 1, 1.0f);
	}

	public virtual void Awake()
	{
		gameObject.GetComponent<Renderer>().material.color = color;
	}
}
