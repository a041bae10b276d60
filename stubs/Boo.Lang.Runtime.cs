// Stand-in for the Boo runtime's Boo.Lang.Runtime: only the members that src/ calls.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>The value as the type: as it is when it already is one, else converted.</summary>
		public static object Coerce(object value, Type type) =>
			value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);

		public static int UnboxInt32(object value) => Convert.ToInt32(value);

		public static bool EqualityOperator(object a, object b) => Equals(a, b);
	}
}
