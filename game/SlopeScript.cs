using System;
using UnityEngine;

[Serializable]
public class SlopeScript : MonoBehaviour
{
	/// <summary>
	/// Empty hook. Removing it changes nothing in the game.
	/// </summary>
	public virtual void Awake ()
	{
	}
}
