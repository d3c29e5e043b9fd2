/*
 * Loops a texture-offset animation through TexOffset every 0.1 s from a random start frame. It
 * disables the component while off screen and re-enables it when OnBecameVisible fires. TexOffset
 * needs at least one entry, as Update indexes it directly.
 */
using System;
using UnityEngine;


[Serializable]
public class AnimatedSpriteScriptNEW : MonoBehaviour
{
	public Vector2[] TexOffset;
	private float TimeElapsedScinceLastChange;
	private int CurrentIndex;
	public virtual  void Awake()
	{
		CurrentIndex = UnityEngine.Random.Range(0, TexOffset.Length);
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
			if (CurrentIndex == TexOffset.Length)
			{
				CurrentIndex = 0;
			}
		}
		GetComponent<Renderer>().material.mainTextureOffset = TexOffset[CurrentIndex];
	}
	public virtual  void Main()
	{
	}
}
