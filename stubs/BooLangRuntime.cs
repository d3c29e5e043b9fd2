// Stand-in for the Boo runtime (Boo.Lang.Runtime, not the real one): the helpers that UnityScript-compiled code calls.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Null-safe equality (a destroyed engine object equals null).</summary>
		public static bool EqualityOperator(object lhs, object rhs) => lhs == rhs || (lhs != null ? lhs.Equals(rhs) : rhs.Equals(lhs));
		public static int UnboxInt32(object value) => Convert.ToInt32(value, CultureInfo.InvariantCulture);
		public static string op_Addition(string lhs, string rhs) => lhs + rhs;
		public static string op_Addition(string lhs, object rhs) => lhs + Convert.ToString(rhs, CultureInfo.InvariantCulture);
	}
}
