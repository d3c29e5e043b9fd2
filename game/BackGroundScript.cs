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
		float _width = Screen.width;
		float Width = _width;
		float _height = Screen.height;
		float Height = _height;
		var ratio = Width / Height;
		// Wider screens move the background nearer. A ratio of 4:3 gives z of about 52.0, and 16:9
		// gives about 44.0.
		var xy = -17.937f * ratio + 75.91f;
		Vector3 _sztemp8 = transform.position;
		_sztemp8.z = xy;
		transform.position = _sztemp8;
	}
}
