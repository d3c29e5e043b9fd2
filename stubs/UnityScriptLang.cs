// Stand-in for the UnityScript runtime (UnityScript.Lang, not the real one): Array, a plain list of objects.
namespace UnityScript.Lang
{
	public class Array : System.Collections.Generic.List<object>
	{
	}
}
