/*
 * Animates a coin by swapping whole textures from the Sprites array every 0.1 s on its own timer,
 * looping frames 0 to 8 while idle. A trigger entry plays the sound, credits NbCoins to the coins
 * manager and plays frames 9 to the end. After that the object and its children are deactivated,
 * and leaving the screen mid-burst deactivates it at once.
 */
using System;
using UnityEngine;


[Serializable]
public class AnimatedCoinSpriteScript : MonoBehaviour
{
	/// <summary>
	/// Needs at least ten textures, since index 9 is shown on pickup.
	/// </summary>
	public Texture2D[] Sprites;
	public AudioClip Sound;
	public int NbCoins = 1;
	private float TimeElapsedScinceLastChange;
	private int CurrentIndex;
	private bool bExplosion;
	private Transform Shadow;
	public virtual  void Awake()
	{
		transform.RotateAround(transform.position,new Vector3(1f, 0f, 0f),-55f);
		Shadow = transform.Find("ShadowSprite");
	}
	public virtual  void OnTriggerEnter(Collider other)
	{
		// A coin already bursting was collected.
		if (bExplosion) return;
		AudioSource.PlayClipAtPoint(Sound,transform.position);
		bExplosion = true;
		TimeElapsedScinceLastChange = 0;
		CurrentIndex = 9;
		GetComponent<Renderer>().material.mainTexture = Sprites[CurrentIndex];
		if (null != Shadow)
		{
			Shadow.gameObject.active = false;
		}
		CoinsManagerScript.GetInstance().Collect(NbCoins);
	}
	public virtual  void Update()
	{
		if (!GetComponent<Renderer>().isVisible)
		{
			if (bExplosion)
			{
				CurrentIndex = 0;
				bExplosion = false;
				transform.gameObject.SetActiveRecursively(false);
			}
			return;
		}
		TimeElapsedScinceLastChange += Time.deltaTime;
		if (TimeElapsedScinceLastChange >= 0.1f)
		{
			TimeElapsedScinceLastChange = 0;
			CurrentIndex++;
			if (!bExplosion)
			{
				// The idle loop wraps at 9, so burst frames never show before pickup.
				if (CurrentIndex == 9)
				{
					CurrentIndex = 0;
				}
			}
			else if (CurrentIndex == Sprites.Length)
			{
				CurrentIndex = 0;
				bExplosion = false;
				transform.gameObject.SetActiveRecursively(false);
			}
		}
		GetComponent<Renderer>().material.mainTexture = Sprites[CurrentIndex];
	}
	public virtual  void Main()
	{
	}
}
