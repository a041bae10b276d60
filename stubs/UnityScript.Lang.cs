// Stand-in for the UnityScript runtime's UnityScript.Lang: only the members that src/ calls.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>A list of any values.</summary>
	public class Array : List<object>
	{
		/// <summary>Sorts by the values' text in ordinal string order.</summary>
		public new void Sort() => this.Sort((a, b) => string.CompareOrdinal(a?.ToString(), b?.ToString()));
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value);
	}
}
