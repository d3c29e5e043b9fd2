/// <summary>
/// Drives a gate pole together with two helper colliders, a sibling named InnerCollider and a child
/// named PerfectColl. While the pole is on screen, each of them ray-tests the skier every frame. A
/// hit on the pole calls the skier script's HitPole, sends SetPassed to the parent and starts a hit
/// flipbook by moving the material's texture offset. The visibility callbacks switch testing on and
/// off for all three at once. PlayPerfectAnim starts a shorter flipbook, and the hit animation
/// takes priority.
/// </summary>
[System.Serializable]
public class PoleScript : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Entries 0 to 4 are the perfect-animation frames and 5 to 10 the hit frames; entry 0 is the
	/// resting frame that Reset shows.
	/// </summary>
	private UnityEngine.Vector2[] TexOffset;
	private bool m_bPlayPerfectAnim;
	private bool m_bPlayHitGateAnim;
	private int m_nAnimCurrentIndex;
	private float m_fTimeElapsedSinceLastFrameChange;
	private ControlSkierSCript scr;
	private UnityEngine.Collider coll;
	private bool bPerformCollisionTest;
	private InnerColliderScript InnerCollScr;
	private PerfectGateScript PerfectGateScr;
	
	public PoleScript() : 
		base()
	{
		this.TexOffset = new UnityEngine.Vector2[] {
			new UnityEngine.Vector2(0.5f, 0),
			new UnityEngine.Vector2(0.75f, 0.3333f),
			new UnityEngine.Vector2(0.5f, 0.3333f),
			new UnityEngine.Vector2(0.75f, 0.6666f),
			new UnityEngine.Vector2(0.5f, 0.6666f),
			new UnityEngine.Vector2(0.25f, 0),
			new UnityEngine.Vector2(0.25f, 0.3333f),
			new UnityEngine.Vector2(0.25f, 0.6666f),
			new UnityEngine.Vector2(0, 0),
			new UnityEngine.Vector2(0, 0.3333f),
			new UnityEngine.Vector2(0, 0.6666f)};
	}
	
	public virtual void Awake()
	{
		coll = (UnityEngine.BoxCollider)GetComponent(typeof(UnityEngine.BoxCollider));
		// Requires a sibling named InnerCollider and a child named PerfectColl; without them Find
		// returns null and the .gameObject access throws.
		UnityEngine.GameObject InnerColObj = transform.parent.transform.Find("InnerCollider").gameObject;
		InnerCollScr = (InnerColliderScript)InnerColObj.GetComponent(typeof(InnerColliderScript));
		UnityEngine.GameObject PerfectColObj = transform.Find("PerfectColl").gameObject;
		PerfectGateScr = (PerfectGateScript)PerfectColObj.GetComponent(typeof(PerfectGateScript));
		// The manager singleton finds the player object on first use if it has not done so yet.
		scr = PlayerManagerScript.GetInstance().GetScript();
	}
	
	public virtual void OnBecameVisible()
	{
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
	
	/// <summary>
	/// Stops both animations and shows frame 0. Unity also invokes a method with this name in the
	/// editor when the component is reset.
	/// </summary>
	public virtual void Reset()
	{
		m_bPlayPerfectAnim = false;
		m_bPlayHitGateAnim = false;
		m_nAnimCurrentIndex = 0;
		(GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material.mainTextureOffset = TexOffset[m_nAnimCurrentIndex];
	}
	
	public virtual void Update()
	{
		if (bPerformCollisionTest)
		{
			ControlSkierSCript.NbRayTrace++;
			UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
			// Each frame the ray still touches the pole restarts the hit animation at frame 5 and
			// repeats the HitPole and SetPassed calls.
			if (coll.Raycast(scr.GetSkierRay(), out hit, scr.GetRayMagnitude()))
			{
				m_bPlayHitGateAnim = true;
				m_fTimeElapsedSinceLastFrameChange = 0;
				m_nAnimCurrentIndex = 5;
				scr.HitPole();
				// DontRequireReceiver stops SendMessage from logging an error when nothing on the
				// parent handles SetPassed.
				transform.parent.SendMessage("SetPassed", UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
			
		}
		
		// While the hit animation plays, the perfect animation is not advanced.
		if (m_bPlayHitGateAnim)
		{
			m_fTimeElapsedSinceLastFrameChange += UnityEngine.Time.deltaTime;
			if (m_fTimeElapsedSinceLastFrameChange > 0.05f)
			{
				m_fTimeElapsedSinceLastFrameChange = 0;
				// Steps every 0.05 s from 5 to 10; the next tick ends the animation and leaves
				// frame 10 shown.
				if (m_nAnimCurrentIndex + 1 < TexOffset.Length)
				{
					m_nAnimCurrentIndex++;
				}
				else
				{
					m_bPlayHitGateAnim = false;
				}
				
			}
			
			(GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material.mainTextureOffset = TexOffset[m_nAnimCurrentIndex];
		}
		else
		{
			if (m_bPlayPerfectAnim)
			{
				m_fTimeElapsedSinceLastFrameChange += UnityEngine.Time.deltaTime;
				if (m_fTimeElapsedSinceLastFrameChange > 0.05f)
				{
					m_fTimeElapsedSinceLastFrameChange = 0;
					// Steps 0 to 4, then returns to frame 0 and stops, so the resting frame is
					// shown last.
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
				
				(GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material.mainTextureOffset = TexOffset[m_nAnimCurrentIndex];
			}
			
		}
		
	}
	
	/// <summary>
	/// If set during a hit animation, it waits until that animation ends. The index is then past 4,
	/// so its first tick just returns to frame 0.
	/// </summary>
	public virtual void PlayPerfectAnim()
	{
		m_bPlayPerfectAnim = true;
		m_nAnimCurrentIndex = 0;
		m_fTimeElapsedSinceLastFrameChange = 0;
	}
	
	public virtual void Main()
	{
	}
	
}
