/// <summary>
/// Each frame, while its parent pole allows it, tests whether the skier's ray crosses this box
/// collider. On a hit it plays the parent pole's perfect animation and tells the skier script the
/// gate was passed perfectly. Start gathers the references from the parent object and the player
/// manager singleton.
/// </summary>
[System.Serializable]
public class PerfectGateScript : UnityEngine.MonoBehaviour
{
	private PoleScript PoleScr;
	private ControlSkierSCript scr;
	private UnityEngine.Collider coll;
	private bool bPerformCollisionTest;
	
	public PerfectGateScript() : 
		base()
	{
	}
	
	public virtual void Start()
	{
		PoleScr = (PoleScript)transform.parent.gameObject.GetComponent(typeof(PoleScript));
		scr = PlayerManagerScript.GetInstance().GetScript();
		coll = (UnityEngine.BoxCollider)GetComponent(typeof(UnityEngine.BoxCollider));
	}
	
	public virtual void SetPerformCollision(bool _perform)
	{
		bPerformCollisionTest = _perform;
	}
	
	public virtual void Update()
	{
		// Set through SetPerformCollision, which PoleScript calls from its visibility callbacks.
		// It starts false, so no test runs before the pole is first seen.
		if (bPerformCollisionTest)
		{
			// Counts every ray test in a static counter shared with the pole and inner colliders.
			ControlSkierSCript.NbRayTrace++;
			UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
			if (coll.Raycast(scr.GetSkierRay(), out hit, scr.GetRayMagnitude()))
			{
				PoleScr.PlayPerfectAnim();
				scr.JustPassedGatePerfectly();
			}
			
		}
		
	}
	
	public virtual void Main()
	{
	}
	
}
