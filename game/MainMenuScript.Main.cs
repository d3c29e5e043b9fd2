public partial class MainMenuScript : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Has an empty body, so calling it has no effect.
	/// </summary>
	public virtual void Main()
	{
	}
	
}
