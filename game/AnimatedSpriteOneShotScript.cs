/*
 * Plays the Sprites textures once, 0.1 s each, when StartAnim is called, and keeps the renderer
 * hidden and without a texture otherwise.
 */
using System;
using UnityEngine;


[Serializable]
public class AnimatedSpriteOneShotScript : MonoBehaviour
{
	public Texture2D[] Sprites;
	private float TimeElapsedScinceLastChange;
	private int CurrentIndex;
	private bool AnimOn;
	public virtual  void Awake()
	{
		transform.RotateAround(transform.position,new Vector3(1f, 0f, 0f),-55f);
		CurrentIndex = 0;
		GetComponent<Renderer>().material.mainTexture = null;
		GetComponent<Renderer>().enabled = false;
	}
	/// <summary>
	/// Restarts from frame 0 even mid-play, but the timer is not reset, so the first step may come
	/// early. Needs a non-empty Sprites array.
	/// </summary>
	public virtual  void StartAnim()
	{
		AnimOn = true;
		CurrentIndex = 0;
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = Sprites[CurrentIndex];
	}
	public virtual  void Update()
	{
		if (!AnimOn)
		{
			return;
		}
		TimeElapsedScinceLastChange += Time.deltaTime;
		if (TimeElapsedScinceLastChange >= 0.1f)
		{
			TimeElapsedScinceLastChange = 0;
			CurrentIndex++;
			// After the last texture the renderer is hidden, and Update does nothing until the
			// next StartAnim.
			if (CurrentIndex == Sprites.Length)
			{
				GetComponent<Renderer>().material.mainTexture = null;
				GetComponent<Renderer>().enabled = false;
				AnimOn = false;
			}
			else
			{
				GetComponent<Renderer>().material.mainTexture = Sprites[CurrentIndex];
			}
		}
	}
	public virtual  void Main()
	{
	}
}
