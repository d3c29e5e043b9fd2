/*
 * Loops through the Sprites textures every 0.1 s from a random start frame, so copies fall out of
 * step. It switches itself off while its renderer is not visible.
 */
using System;
using UnityEngine;


[Serializable]
public class AnimatedSpriteScript : MonoBehaviour
{
	public Texture2D[] Sprites;
	private float TimeElapsedScinceLastChange;
	private int CurrentIndex;
	public virtual  void Awake()
	{
		transform.RotateAround(transform.position,new Vector3(1f, 0f, 0f),-55f);
		// Range with integers excludes the upper bound, giving 0 to Length minus 1.
		CurrentIndex = UnityEngine.Random.Range(0, Sprites.Length);
	}
	public virtual  void OnBecameVisible()
	{
		enabled = true;
	}
	public virtual  void Update()
	{
		if (!GetComponent<Renderer>().isVisible)
		{
			enabled = false;
			return;
		}
		TimeElapsedScinceLastChange += Time.deltaTime;
		if (TimeElapsedScinceLastChange >= 0.1f)
		{
			TimeElapsedScinceLastChange = 0;
			CurrentIndex++;
			if (CurrentIndex == Sprites.Length)
			{
				CurrentIndex = 0;
			}
		}
		GetComponent<Renderer>().material.mainTexture = Sprites[CurrentIndex];
	}
	public virtual  void Main()
	{
	}
}
