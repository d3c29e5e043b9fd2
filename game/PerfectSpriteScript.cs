/// <summary>
/// Plays a one-shot flipbook that follows the skier. ShowPerfect resets the frame and shows the
/// renderer. Each Update then advances one frame every FrameTime seconds, copies the skier's x and
/// y (plus Shift) and picks the texture from one of two arrays. When the index passes the last
/// frame, the renderer is hidden and updates stop.
/// </summary>
[System.Serializable]
public class PerfectSpriteScript : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture2D[] PerfectSpritesArray;
	public UnityEngine.Texture2D[] PerfectPlusSpritesArray;
	public float FrameTime;
	/// <summary>
	/// Only read, never assigned, so it keeps its default of 0.
	/// </summary>
	private float Shift;
	private float fTimeElapsedSinceLastFrame;
	private int CurrentIndex;
	private bool bPerfectPlus;
	private  UnityEngine.Transform SkierTransform;
	private  bool bPerfectOn;
	
	public PerfectSpriteScript() : 
		base()
	{
		this.FrameTime = 0.1f;
	}
	
	public virtual void Start()
	{
		UnityEngine.Vector3 position = transform.position;
		// Depth is flattened to 0 once; Update only changes x and y afterwards.
		position.z = 0;
		transform.position = position;
		(GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).enabled = false;
		// The animation also runs once from Start with the renderer hidden, so it is idle by the
		// time ShowPerfect is first needed.
		this.bPerfectOn = true;
		this.SkierTransform = PlayerManagerScript.GetInstance().GetPlayer().transform;
	}
	
	public virtual void ShowPerfect(bool _bPerfectPlus)
	{
		CurrentIndex = 0;
		bPerfectPlus = _bPerfectPlus;
		fTimeElapsedSinceLastFrame = 0;
		(GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).enabled = true;
		this.bPerfectOn = true;
	}
	
	public virtual void Update()
	{
		if (this.bPerfectOn)
		{
			fTimeElapsedSinceLastFrame += UnityEngine.Time.deltaTime;
			if (fTimeElapsedSinceLastFrame > FrameTime)
			{
				fTimeElapsedSinceLastFrame = 0;
				CurrentIndex++;
				// PerfectSpritesArray's length bounds both arrays, so PerfectPlusSpritesArray
				// needs at least as many frames. Example: 5 frames at 0.1 s reach index 5 after
				// about 0.5 s, which clamps back to 4 and hides the sprite.
				if (CurrentIndex >= PerfectSpritesArray.Length)
				{
					CurrentIndex = PerfectSpritesArray.Length - 1;
					this.bPerfectOn = false;
					(GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).enabled = false;
				}
				
			}
			
			UnityEngine.Vector3 position = transform.position;
			position.x = SkierTransform.position.x;
			transform.position = position;
			// Position is re-read after the x write so the y write keeps the new x.
			position = transform.position;
			position.y = SkierTransform.position.y + Shift;
			transform.position = position;
			if (bPerfectPlus)
			{
				(GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material.mainTexture = this.PerfectPlusSpritesArray[CurrentIndex];
			}
			else
			{
				(GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material.mainTexture = this.PerfectSpritesArray[CurrentIndex];
			}
			
		}
		
	}
	
	public virtual void Main()
	{
	}
	
}
