/// <summary>
/// Turns off a scene object's updates and collider while it is off screen and restores them when it
/// is seen. Any trigger entry on the object makes the skier script crash.
/// </summary>
[System.Serializable]
public class SceneSpriteCommonScript : UnityEngine.MonoBehaviour
{
	private ControlSkierSCript scr;
	private UnityEngine.Collider coll;
	private bool collEnabled;
	
	public SceneSpriteCommonScript() : 
		base()
	{
	}
	
	public virtual void Start()
	{
		scr = PlayerManagerScript.GetInstance().GetScript();
		coll = (UnityEngine.Collider)transform.GetComponent(typeof(UnityEngine.Collider));
		// Remembers whether the collider started enabled, so a disabled or missing collider is
		// never switched on by visibility.
		if (coll)
		{
			collEnabled = coll.enabled;
		}
		
	}
	
	public virtual void OnBecameVisible()
	{
		this.enabled = true;
		if (collEnabled)
		{
			coll.enabled = true;
		}
		
	}
	
	public virtual void OnBecameInvisible()
	{
		this.enabled = false;
		if (collEnabled)
		{
			coll.enabled = false;
		}
		
	}
	
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		// Calls Crashed for any collider that enters, without checking what it belongs to.
		scr.Crashed();
	}

	public virtual void Main()
	{
	}
	
}
