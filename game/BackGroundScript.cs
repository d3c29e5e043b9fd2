/*
 * Places the background on z by screen aspect, z = 75.91 - 17.937 * width/height, so 16:9 gives
 * about 44.0 and 4:3 about 52.0.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class BackGroundScript : UnityEngine.MonoBehaviour {
	/**
	 * @method	BackGroundScript::Awake
	 * @return	void
	 */
	public virtual void Awake()
	{
		float width = Screen.width;
		float height = Screen.height;
		var ratio = width / height;
		var z = -17.937f * ratio + 75.91f;
		Vector3 position = transform.position;
		position.z = z;
		transform.position = position;
	}
}
