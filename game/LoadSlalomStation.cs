/*
 * Loads the slalom station scene as soon as this object starts.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadSlalomStation : MonoBehaviour
{
	public virtual void Start()
	{
		Application.LoadLevel("SlalomStation_Alex");
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
