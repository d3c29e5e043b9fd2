/// <summary>
/// Same pole logic as PoleScript but swaps whole textures from PerfectSprites instead of atlas
/// offsets.
/// </summary>
[System.Serializable]
public class PoleScriptOld : UnityEngine.MonoBehaviour
{
	private bool m_bPlayPerfectAnim;
	private bool m_bPlayHitGateAnim;
	private int m_nAnimCurrentIndex;
	private float m_fTimeElapsedSinceLastFrameChange;
	/// <summary>
	/// Set in Awake from the player manager; supplies the skier's ray and its length for every
	/// raycast in Update.
	/// </summary>
	private ControlSkierSCript scr;
	private UnityEngine.Collider coll;
	private bool bPerformCollisionTest;
	private InnerColliderScript InnerCollScr;
	private PerfectGateScript PerfectGateScr;
	/// <summary>
	/// Sprites 0 to 4 are the perfect frames, sprite 0 is also the resting look, and sprites from 5
	/// to the end are the hit frames.
	/// </summary>
	public UnityEngine.Texture2D[] PerfectSprites;
	
	public PoleScriptOld() : 
		base()
	{
	}
	
	public virtual void Awake()
	{
		coll = (UnityEngine.BoxCollider)GetComponent(typeof(UnityEngine.BoxCollider));
		// The gate parent must hold an InnerCollider child and this pole a PerfectColl child; if
		// either is missing, Find returns null and reading gameObject throws.
		UnityEngine.GameObject InnerColObj = transform.parent.transform.Find("InnerCollider").gameObject;
		InnerCollScr = (InnerColliderScript)InnerColObj.GetComponent(typeof(InnerColliderScript));
		UnityEngine.GameObject PerfectColObj = transform.Find("PerfectColl").gameObject;
		PerfectGateScr = (PerfectGateScript)PerfectColObj.GetComponent(typeof(PerfectGateScript));
		// GetScript runs InitPlayer when no player is cached, so the first pole to wake in a scene
		// can trigger the character lookup.
		scr = PlayerManagerScript.GetInstance().GetScript();
	}
	
	public virtual void OnBecameVisible()
	{
		// Raycasting happens only while the pole is on screen, and its inner and perfect colliders
		// follow the same switch.
		bPerformCollisionTest = true;
		InnerCollScr.SetPerformCollision(true);
		PerfectGateScr.SetPerformCollision(true);
	}
	
	public virtual void OnBecameInvisible()
	{
		bPerformCollisionTest = false;
		InnerCollScr.SetPerformCollision(false);
		PerfectGateScr.SetPerformCollision(false);
	}
	
	public virtual void Reset()
	{
		m_bPlayPerfectAnim = false;
		m_bPlayHitGateAnim = false;
		m_nAnimCurrentIndex = 0;
		(GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material.mainTexture = this.PerfectSprites[m_nAnimCurrentIndex];
	}
	
	public virtual void Update()
	{
		if (bPerformCollisionTest)
		{
			ControlSkierSCript.NbRayTrace++;
			UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
			// While the ray keeps crossing the collider, each frame restarts the hit animation at
			// sprite 5 and calls HitPole again.
			if (coll.Raycast(scr.GetSkierRay(), out hit, scr.GetRayMagnitude()))
			{
				m_bPlayHitGateAnim = true;
				m_fTimeElapsedSinceLastFrameChange = 0;
				// Hit frames start at index 5, so PerfectSprites needs more than 5 entries.
				m_nAnimCurrentIndex = 5;
				scr.HitPole();
				transform.parent.SendMessage("SetPassed", UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
			
		}
		
		if (m_bPlayHitGateAnim)
		{
			m_fTimeElapsedSinceLastFrameChange += UnityEngine.Time.deltaTime;
			// Example with 8 sprites: one step goes from 5 to 6, the next from 6 to 7, and the
			// third stops the animation and holds sprite 7.
			if (m_fTimeElapsedSinceLastFrameChange > 0.05f)
			{
				m_fTimeElapsedSinceLastFrameChange = 0;
				// Hit animation stops on the last sprite in PerfectSprites.
				if (m_nAnimCurrentIndex + 1 < this.PerfectSprites.Length)
				{
					m_nAnimCurrentIndex++;
				}
				else
				{
					m_bPlayHitGateAnim = false;
				}
				
			}
			
			(GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material.mainTexture = this.PerfectSprites[m_nAnimCurrentIndex];
		}
		else
		{
			if (m_bPlayPerfectAnim)
			{
				m_fTimeElapsedSinceLastFrameChange += UnityEngine.Time.deltaTime;
				if (m_fTimeElapsedSinceLastFrameChange > 0.05f)
				{
					m_fTimeElapsedSinceLastFrameChange = 0;
					// Perfect uses sprites 0 to 4, then resets to sprite 0.
					if (m_nAnimCurrentIndex + 1 < 5)
					{
						m_nAnimCurrentIndex++;
					}
					else
					{
						m_nAnimCurrentIndex = 0;
						m_bPlayPerfectAnim = false;
					}
					
				}
				
				(GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material.mainTexture = this.PerfectSprites[m_nAnimCurrentIndex];
			}
			
		}
		
	}
	
	public virtual void PlayPerfectAnim()
	{
		// If this is set during a hit, the flag waits; when the hit ends the index is past 4, so
		// the next perfect step just returns to sprite 0.
		m_bPlayPerfectAnim = true;
		m_nAnimCurrentIndex = 0;
		m_fTimeElapsedSinceLastFrameChange = 0;
	}
	
	public virtual void Main()
	{
	}
	
}
