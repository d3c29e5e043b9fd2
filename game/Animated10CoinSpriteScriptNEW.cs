/*
 * Animates a coin sprite by stepping the material's texture offset through a fixed frame table.
 * While idle it shows the frame the shared coins manager reports, so all such coins spin in step.
 * A trigger entry plays the sound, credits NbCoins and starts a burst at index 9. The collider
 * tracks renderer visibility, so only on-screen coins can be hit.
 */
using System;
using UnityEngine;


[Serializable]
public class Animated10CoinSpriteScriptNEW : MonoBehaviour
{
	public AudioClip Sound;
	public int NbCoins = 1;
	private Vector2[] TexOffset = new Vector2[]
{
new Vector2(0.6f, 0f), 
new Vector2(0.6f, 0f), 
new Vector2(0.6f, 0f), 
new Vector2(0.6f, 0f), 
new Vector2(0.6f, 0f), 
new Vector2(0.6f, 0.4f), 
new Vector2(0.4f, 0.4f), 
new Vector2(0.2f, 0.6f), 
new Vector2(0.4f, 0.8f), 
new Vector2(0f, 0f), 
new Vector2(0f, 0.2f), 
new Vector2(0f, 0.4f)
};
	private float TimeElapsedScinceLastChange;
	private int CurrentIndex;
	private bool bExplosion;
	private Transform Shadow;
	private BoxCollider Coll;
	public virtual  void Awake()
	{
		transform.RotateAround(transform.position,new Vector3(1f, 0f, 0f),-55f);
		Shadow = transform.Find("ShadowSprite");
		Coll = (BoxCollider)GetComponent(typeof(BoxCollider));
		// Sets the starting state, since the visibility callbacks below only react to later
		// changes.
		Coll.enabled = GetComponent<Renderer>().isVisible;
	}
	public virtual  void OnBecameVisible()
	{
		Coll.enabled = true;
	}
	public virtual  void OnBecameInvisible()
	{
		Coll.enabled = false;
	}
	public virtual  void OnTriggerEnter(Collider other)
	{
		// A coin already bursting was collected.
		if (bExplosion) return;
		AudioSource.PlayClipAtPoint(Sound,transform.position);
		bExplosion = true;
		TimeElapsedScinceLastChange = 0;
		CurrentIndex = 9;
		GetComponent<Renderer>().material.mainTextureOffset = TexOffset[CurrentIndex];
		if (null != Shadow)
		{
			Shadow.gameObject.active = false;
		}
		// Collect runs once per pickup: a second trigger during the burst returns above.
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
		if (!bExplosion)
		{
			CurrentIndex = CoinsManagerScript.GetInstance().GetCurrentCoinFrame();
		}
		else
		{
			TimeElapsedScinceLastChange += Time.deltaTime;
			// Example: pickup sets 9, then 10 after 0.1 s, 11 after 0.2 s and 12 after 0.3 s,
			// which equals the table length, so the object and its children are deactivated.
			if (TimeElapsedScinceLastChange >= 0.1f)
			{
				TimeElapsedScinceLastChange = 0;
				CurrentIndex++;
				if (CurrentIndex == TexOffset.Length)
				{
					CurrentIndex = 0;
					bExplosion = false;
					transform.gameObject.SetActiveRecursively(false);
				}
			}
		}
		GetComponent<Renderer>().material.mainTextureOffset = TexOffset[CurrentIndex];
	}
	public virtual  void Main()
	{
	}
}
