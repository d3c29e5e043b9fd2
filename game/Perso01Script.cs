/// <summary>
/// Animates a four-vertex sprite mesh by stepping through UV rectangles in TexCoords every 0.1
/// seconds. It starts at a random frame so copies do not play in step. The component turns itself
/// off once its renderer is not visible, and OnBecameVisible turns it back on, so hidden sprites
/// skip the work.
/// </summary>
[System.Serializable]
public class Perso01Script : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector4[] TexCoords;
	private float TimeElapsedScinceLastChange;
	private int CurrentIndex;
	private UnityEngine.Mesh mesh;
	private UnityEngine.Vector2[] UVs;
	
	public Perso01Script() : 
		base()
	{
		this.UVs = new UnityEngine.Vector2[4];
	}
	
	public virtual void Awake()
	{
		// Tilts the object by -55 degrees about the world x axis through its own position, once at
		// wake.
		transform.RotateAround(transform.position, new UnityEngine.Vector3(1, 0, 0), -55);
		// With int arguments the upper bound is excluded, giving 0..Length-1. TexCoords must hold
		// at least one entry for the indexing below.
		this.CurrentIndex = UnityEngine.Random.Range(0, TexCoords.Length);
		// Reading .mesh gives this object its own mesh copy, so the UV writes do not touch other
		// objects that share the asset.
		this.mesh = (GetComponent(typeof(UnityEngine.MeshFilter)) as UnityEngine.MeshFilter).mesh;
		(GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material.mainTextureScale = new UnityEngine.Vector2(1, 1);
		(GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).material.mainTextureOffset = new UnityEngine.Vector2(0, 0);
	}
	
	public virtual void OnBecameVisible()
	{
		this.enabled = true;
	}
	
	public virtual void Update()
	{
		if (!(GetComponent(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer).isVisible)
		{
			this.enabled = false;
		}
		else
		{
			TimeElapsedScinceLastChange += UnityEngine.Time.deltaTime;
			if (TimeElapsedScinceLastChange >= 0.1f)
			{
				TimeElapsedScinceLastChange = 0;
				CurrentIndex++;
				// Wraps after the last rectangle, so the cycle repeats forever.
				if (CurrentIndex == TexCoords.Length)
				{
					CurrentIndex = 0;
				}
				
			}
			
			// In each Vector4, x and z are the two u bounds and y and w the two v bounds. Vertices
			// 0 to 3 get (z,w), (x,w), (x,y), (z,y); for example (0,0,0.5,0.5) puts vertex 0 at
			// (0.5,0.5).
			UVs[0].x = TexCoords[CurrentIndex].z;
			UVs[0].y = TexCoords[CurrentIndex].w;
			UVs[1].x = TexCoords[CurrentIndex].x;
			UVs[1].y = TexCoords[CurrentIndex].w;
			UVs[2].x = TexCoords[CurrentIndex].x;
			UVs[2].y = TexCoords[CurrentIndex].y;
			UVs[3].x = TexCoords[CurrentIndex].z;
			UVs[3].y = TexCoords[CurrentIndex].y;
			this.mesh.uv = this.UVs;
		}
		
	}
	
	public virtual void Main()
	{
	}
	
}
