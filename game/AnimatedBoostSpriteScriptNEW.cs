/*
 * Animates a boost pad sprite and gives the player a speed boost. While idle it loops frames 0 to
 * 3 of the Inspector-set TexOffset table every 0.1 s. When a collider leaves its trigger, it plays
 * the sound, hides the sibling shade and calls the player's Boost with SpeedFactor, BoostTime and
 * TimeToMaxSpeed. It then reparents itself to the player and plays the remaining frames from index
 * 4. After the last frame it returns to its saved parent and position and deactivates.
 */
using System;
using UnityEngine;


[Serializable]
public class AnimatedBoostSpriteScriptNEW : MonoBehaviour
{
	/// <summary>
	/// Needs more than four entries: 0 to 3 are the idle loop and 4 onward the burst.
	/// </summary>
	public Vector2[] TexOffset;
	public AudioClip Sound;
	public float SpeedFactor = 1.5f;
	public float BoostTime = 0.33f;
	public float TimeToMaxSpeed;
	private float TimeElapsedScinceLastChange;
	private int CurrentIndex;
	private bool bExplosion;
	private Transform Shadow;
	private Vector3 BoostPosition;
	private Transform BoostParent;
	private BoxCollider Coll;
	public virtual  void Awake()
	{
		transform.RotateAround(transform.position,new Vector3(1f, 0f, 0f),-55f);
		BoostPosition = transform.position;
		// Requires a parent at Awake; the shade is looked up among that parent's children.
		Shadow = transform.parent.Find("BoostShade");
		BoostParent = transform.parent;
		Coll = (BoxCollider)GetComponent(typeof(BoxCollider));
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
	public virtual  void OnTriggerExit(Collider other)
	{
		AudioSource.PlayClipAtPoint(Sound,transform.position);
		bExplosion = true;
		TimeElapsedScinceLastChange = 0;
		CurrentIndex = 4;
		GetComponent<Renderer>().material.mainTextureOffset = TexOffset[CurrentIndex];
		if (null != Shadow)
		{
			Shadow.gameObject.active = false;
		}
		PlayerManagerScript.GetInstance().GetScript().Boost(SpeedFactor,BoostTime,TimeToMaxSpeed);
		transform.parent = PlayerManagerScript.GetInstance().GetPlayer().transform;
	}
	public virtual  void Update()
	{
		// Frames only advance while the sprite is rendered.
		if (!GetComponent<Renderer>().isVisible)
		{
			return;
		}
		TimeElapsedScinceLastChange += Time.deltaTime;
		if (TimeElapsedScinceLastChange >= 0.1f)
		{
			TimeElapsedScinceLastChange = 0;
			CurrentIndex++;
			if (!bExplosion)
			{
				if (CurrentIndex == 4)
				{
					CurrentIndex = 0;
				}
			}
			else
			{
				transform.parent.position = PlayerManagerScript.GetInstance().GetPlayer().transform.position;
				if (CurrentIndex == TexOffset.Length)
				{
					CurrentIndex = 0;
					bExplosion = false;
					transform.parent = BoostParent;
					transform.position = BoostPosition;
					transform.gameObject.active = false;
					TimeElapsedScinceLastChange = 0;
				}
			}
		}
		GetComponent<Renderer>().material.mainTextureOffset = TexOffset[CurrentIndex];
	}
	public virtual  void Main()
	{
	}
}
