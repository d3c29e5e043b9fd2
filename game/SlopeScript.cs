using System;
using UnityEngine;

[Serializable]
public class SlopeScript : MonoBehaviour
{
	/// <summary>
	/// Empty hook. Removing it changes nothing in the code shown here.
	/// </summary>
	public virtual void Awake ()
	{
	}
}
