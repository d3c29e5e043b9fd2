/*
 * Draws a magenta wire unit cube in the object's local space, raised half a unit so its base sits
 * on the pivot, even in edit mode.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
[ExecuteInEditMode]
public class ColliderGizmoScript : UnityEngine.MonoBehaviour {
	/**
	 * @method	ColliderGizmoScript::OnDrawGizmos
	 * @returns	void
	 */
	public virtual void OnDrawGizmos()
	{
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.color = new Color(1, 0, 1, 1);
		Gizmos.DrawWireCube(new Vector3(0, 0.5f, 0), Vector3.one);
	}
}
